using UnityEngine;

namespace Dallatia{
/// <summary>
/// Draws the arc from start to dest in reachTime seconds with gizmo lines.
/// </summary>
public static class TrajectoryLine
{
	const int segments = 30;

	public static void Render(Vector3 start, Vector3 dest, float reachTime, Color color)
	{
		Vector3 velocity = TrajectoryMath.CalculateVelocity(start, dest, reachTime);
		Gizmos.color = color;
		Vector3 from = start;
		for (int i = 1; i <= segments; i++)
		{
			float t = reachTime * i / segments;
			Vector3 to = start + velocity * t + Physics.gravity * (0.5f * t * t);
			Gizmos.DrawLine(from, to);
			from = to;
		}
	}
}
}
