/*
 * Stretches the env sprite once at start so that it fills the orthographic camera's view.
 */
using UnityEngine;

public class ScalableCamera : MonoBehaviour {
	public Camera orthoCam;
	public GameObject env;

	// Use this for initialization
	void Start () {
		ResizeSpriteToScreen (env, orthoCam, 1, 1);		
	}



	void ResizeSpriteToScreen(GameObject theSprite, Camera theCamera, int fitToScreenWidth, int fitToScreenHeight)
	{
		SpriteRenderer sr = theSprite.GetComponent<SpriteRenderer>();
		
		theSprite.transform.localScale = new Vector3(1, 1, 1);

		float width = sr.sprite.bounds.size.x;
		float height = sr.sprite.bounds.size.y;

		float worldScreenHeight = theCamera.orthographicSize * 2.0f;
		// Visible height is twice orthographicSize, and width follows the screen aspect. Size 5 on
		// a 1920x1080 screen gives 10 by about 17.78 units; a divisor of 0 leaves that axis
		// unscaled.
		float worldScreenWidth = ((worldScreenHeight / Screen.height) * Screen.width);

		if (fitToScreenWidth != 0)
			theSprite.transform.localScale = new Vector2((worldScreenWidth / width) / fitToScreenWidth, theSprite.transform.localScale.y);

		if (fitToScreenHeight != 0)
			theSprite.transform.localScale = new Vector2(theSprite.transform.localScale.x, (worldScreenHeight / height) / fitToScreenHeight);
	}
}
