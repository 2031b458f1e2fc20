/*
 * Holds one public clip per game sound and one public method per clip. Each method passes its clip
 * to PlaySound. PlaySound reads the static sound flag on every call, so a setting change takes
 * effect on the next sound. It then plays the clip on the AudioSource that Awake cached.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sound effects once each on this object's AudioSource. Nothing plays while the
/// Sound setting (StaticVariables.soundStatus) is off.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Audio : MonoBehaviour {
	/// <summary>
	/// The clips are grouped by use; unset fields play nothing useful, and in the scene builder
	/// FillAssets gives each one a blank clip named after the field.
	/// </summary>
	public AudioClip birdClip, whipeUpClip, keyCollectClip, alertClip;
	/// <summary>
	/// Space only adds gaps between the groups in the inspector.
	/// </summary>
	[Space(2)]
	public AudioClip firstStarClip, secondStarClip, thirdStarClip;
	[Space(2)]
	public AudioClip gameoverClip, lifeOverClip, levelCompleteClip;
	[Space(2)]
	public AudioClip normalButtonClip, levelbuttonClip, playbuttonClip, buttonOffClip, buttonOnClip, worldbuttonClip, pauseButtonClip, nomralhitClip;
	[Space(2)]
	public AudioClip jumpClip, knobDeathClip, acidDrownClip, explosionClip, grassLandClip, woodLandClip, hardWoodLandClip;

	private AudioSource source;

	/// <summary>
	/// RequireComponent guarantees the AudioSource exists by the time Awake fetches it.
	/// </summary>
	void Awake () {
		source = GetComponent<AudioSource> ();
	}

	void PlaySound (AudioClip clip) {
		// PlayOneShot lets several sounds overlap on the one source instead of cutting each other
		// off.
		if (StaticVariables.soundStatus)
			source.PlayOneShot (clip);
	}

	/// <summary>
	/// Each is a parameterless public method, so a button or an animation event can call it by
	/// name.
	/// </summary>
	public void birdSound () { PlaySound (birdClip); }
	public void whipeUpSound () { PlaySound (whipeUpClip); }
	public void keyCollectSound () { PlaySound (keyCollectClip); }
	public void alertSound () { PlaySound (alertClip); }
	public void firstStarSound () { PlaySound (firstStarClip); }
	public void SecondStarSound () { PlaySound (secondStarClip); }
	public void ThirdStarSound () { PlaySound (thirdStarClip); }
	public void gameoverSound () { PlaySound (gameoverClip); }
	public void lifeOverSound () { PlaySound (lifeOverClip); }
	public void levelCompleteSound () { PlaySound (levelCompleteClip); }
	public void normalButtonSound () { PlaySound (normalButtonClip); }
	public void levelbuttonSound () { PlaySound (levelbuttonClip); }
	public void playbuttonSound () { PlaySound (playbuttonClip); }
	public void buttonOffSound () { PlaySound (buttonOffClip); }
	public void buttonOnSound () { PlaySound (buttonOnClip); }
	public void worldbuttonSound () { PlaySound (worldbuttonClip); }
	public void pauseButtonSound () { PlaySound (pauseButtonClip); }
	public void nomralhitSound () { PlaySound (nomralhitClip); }
	public void jumpSound () { PlaySound (jumpClip); }
	public void knobDeathSound () { PlaySound (knobDeathClip); }
	public void acidDrownSound () { PlaySound (acidDrownClip); }
	public void explosionSound () { PlaySound (explosionClip); }
	public void grassLandSound () { PlaySound (grassLandClip); }
	public void woodLandSound () { PlaySound (woodLandClip); }
	public void hardWoodLandSound () { PlaySound (hardWoodLandClip); }
}
