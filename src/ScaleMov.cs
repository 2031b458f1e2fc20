using UnityEngine;

/// <summary>
/// The force bar. While isSliderMov is on, the bar fills from empty to full at fillSpeed per
/// second, shows the fill as its x scale and hands each new fill to myDelegate.
/// </summary>
public class ScaleMov : MonoBehaviour {
	public delegate void SliderChanged (float fill);

	public static SliderChanged myDelegate;
	public static bool isSliderMov;

	public float fillSpeed = 0.5f;

	private float fill;

	void Update () {
		if (isSliderMov && fill < 1f) {
			fill = Mathf.Clamp01 (fill + fillSpeed * Time.deltaTime);
			transform.localScale = new Vector3 (fill, transform.localScale.y, transform.localScale.z);
			if (myDelegate != null)
				myDelegate (fill);
		}
	}

	public void resetSlider () {
		fill = 0;
		transform.localScale = new Vector3 (0, transform.localScale.y, transform.localScale.z);
	}
}
