using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spawns Ripple children that carry this component's speed, size and colors.
/// </summary>
public class UIRipple : MonoBehaviour 
{
	#region Variables (Public)

	public float Speed = 1f;
	public float MaxSize = 4f;

	public Color StartColor = Color.white;
	public Color EndColor = Color.white;

	#endregion


	#region Methods (Public)
	/// <summary>
	/// Adds a child with an Image and a Ripple at this object's position plus offset.
	/// </summary>
	public void CreateRipple (Vector2 offset)
	{
		GameObject rippleObject = new GameObject ("Ripple");
		rippleObject.transform.parent = transform;
		rippleObject.transform.position = transform.position + (Vector3)offset;
		rippleObject.AddComponent<Image> ();

		Ripple ripple = rippleObject.AddComponent<Ripple> ();
		ripple.Speed = Speed;
		ripple.MaxSize = MaxSize;
		ripple.StartColor = StartColor;
		ripple.EndColor = EndColor;
	}
	#endregion
}
