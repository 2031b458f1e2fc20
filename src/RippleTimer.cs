using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Emits a ripple through UIRipple every Rate seconds, cycling through Colors if any are set.
/// </summary>
[RequireComponent(typeof(UIRipple))]
public class RippleTimer : MonoBehaviour 
{
	#region Variables (Public)

	public Vector2 Offset;
	public float Rate;
	public List<Color> Colors = new List<Color>();

	#endregion


	#region Variables (Private)

		private float T;
		private int ColorIndex;
	#endregion


	#region Methods (Private)
	// Update is called once per frame
	void Update () 
	{
		//If time since last ripple creation is greater than the rate, create a ripple
		if (Time.time - T >= Rate) {
			GetComponent<UIRipple> ().CreateRipple (Offset);
			T = Time.time;

			// With an empty list, UIRipple's colors are left as they are.
			if (Colors.Count > 0) 
			{
				// These colors are set after CreateRipple has already run on this tick.
				GetComponent<UIRipple> ().StartColor = Colors [ColorIndex];
				GetComponent<UIRipple> ().EndColor = Colors [ColorIndex];

				ColorIndex++;
				// Wraps the index back to 0, e.g. after 3 colors the next index is 0 again.
				ColorIndex %= Colors.Count;
			}
		}
	}
	#endregion
}
