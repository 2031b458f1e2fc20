/*
 * Every frame this applies the inspector time scale, saves a numbered screenshot when P is
 * pressed, and shows or hides the main canvas from a flag.
 */
using UnityEngine;

public class CaptureScreenshot : MonoBehaviour {
		private static int number = 1;

		[Space (5)]
		public GameObject mainCanvas;

		[Range(0,5)]
		public float timeScaler = 1;

		[Space (2)]
		public bool enableCanvas = true;

		void Update () {
				Time.timeScale = timeScaler;
				if (Input.GetKeyDown (KeyCode.P)) {
						// The factor 3 renders the image at triple resolution, and the static
						// counter is shared by all instances, so file names do not repeat.
						Application.CaptureScreenshot ("F:\\"+number+".png",3);
						number++;
				}
				if (enableCanvas==true) {
						mainCanvas.SetActive (true);
				}
				if (enableCanvas == false) {
						mainCanvas.SetActive (false);
				}
		
		}

}
