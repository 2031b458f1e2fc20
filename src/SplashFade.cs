/*
 * Runs a splash sequence. The logo fades in through 0.01 alpha steps at least 0.02 s apart, holds
 * for FadeOut_delay, fades out in 0.02 steps, and waits FadeIn_delay. It then swaps Canvas0 for
 * Canvas1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SplashFade : MonoBehaviour {

	public GameObject Canvas0,Canvas1;

	public Image MadLogo;

	[Space(3)]
	public float startFadeTime;
	WaitForSeconds smallWait= new WaitForSeconds(0.02f);
	[Space(3)]
	public float FadeIn_delay = 5f;
	public float FadeOut_delay = 5f;

	WaitForSeconds fadeOutWait;
	WaitForSeconds fadeInWait;

	// Use this for initialization
	void Start () {
		fadeInWait = new WaitForSeconds (FadeIn_delay);
		fadeOutWait = new WaitForSeconds (FadeOut_delay);
		Invoke ("StartFading",startFadeTime);
	}

	void StartFading(){
		StartCoroutine (FADEIN());
	}

	IEnumerator FADEOUT()
	{
		for(float f = 1f; f >= -0.01 ; f -=0.02f)
		{
			Color c = MadLogo.color;

			c.a = f;
			MadLogo.color = c;
			yield return smallWait;
		}

		yield return fadeInWait;
		ActivateSecondSplash ();
	}



	IEnumerator FADEIN()
	{
		for(float f = 0f; f <= 1f ; f +=0.01f)
		{
			Color c = MadLogo.color;

			c.a = f;
			MadLogo.color = c;
			yield return smallWait;
		}

		yield return fadeOutWait;
		StartCoroutine (FADEOUT());
	}

	void ActivateSecondSplash(){
		Canvas0.SetActive (false);
		Canvas1.SetActive (true);
	}
}
