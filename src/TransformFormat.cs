/*
 * Scales and repositions every root sprite object by screen width/16 and height/9, and exposes the
 * same scaling for velocities.
 */
using UnityEngine;

public class TransformFormat : MonoBehaviour {
	Object[] Sprites;
	void Start () {
		aspectRatio = new Vector2 (Screen.width, Screen.height);

		// A 1080-pixel-high screen gives 1080 × 120 / 2 / 100 = 648.
		Camera.main.orthographicSize = 1080f * (aspectRatio.y / 9) / 2 / 100;

		Sprites = FindObjectsOfType(typeof(GameObject));

		foreach(GameObject gameObj in Sprites)
		{
			if(gameObj.GetComponent<SpriteRenderer>() != null)
				if(gameObj.transform.parent == null)
				{
					gameObj.transform.localScale = new Vector3(gameObj.transform.localScale.x*(aspectRatio.x/16), (gameObj.transform.localScale.y)*(aspectRatio.y/9), gameObj.transform.localScale.z);
					gameObj.transform.position = new Vector3( (gameObj.transform.position.x)*(aspectRatio.x/16),(gameObj.transform.position.y)*(aspectRatio.y/9), gameObj.transform.position.z);
				}
		}
	}

	static Vector2 aspectRatio;

	/// <summary>
	/// Refreshes the shared static aspectRatio before scaling, so this does not depend on Start
	/// having run.
	/// </summary>
	public static Vector2 getTransVel(Vector2 Velocity)
	{
		aspectRatio = new Vector2 (Screen.width, Screen.height);
		return new Vector2 (Velocity.x * (aspectRatio.x / 16), Velocity.y * (aspectRatio.y / 9));
	}
}
