using UnityEngine;

namespace Dallatia{
/// <summary>
/// Ballistic helpers for the propulsion pad.
/// </summary>
public static class TrajectoryMath
{
	/// <summary>
	/// The launch velocity that carries a body from origin to dest in reachTime seconds under
	/// Physics.gravity: dest = origin + v t + g t² / 2.
	/// </summary>
	public static Vector3 CalculateVelocity(Vector3 origin, Vector3 dest, float reachTime)
	{
		return (dest - origin) / reachTime - Physics.gravity * (0.5f * reachTime);
	}
}
}
