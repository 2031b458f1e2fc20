/*
 * Start loads scene 2 as soon as the object starts. The other methods play splash clips only while
 * StaticVariables.musicStatus is set, or load scene 2 after a 0.5-second Invoke.
 */
#region

using UnityEngine;
using UnityEngine.SceneManagement;

#endregion

public class Logo : MonoBehaviour {
    private AudioSource source;
    public AudioClip logoIncoming;
    public AudioClip endHitSplash;

    private void Awake() { source = GetComponent<AudioSource>(); }

    // Use this for initialization
    private void Start() {
        SceneManager.LoadScene(2);
    }

    private void ShowLogo() {
        GetComponent<Animator>().SetBool("startAnim", true);
        if (StaticVariables.musicStatus) {
            source.PlayOneShot(logoIncoming);
        }
    }

    public void endSplashSound() {
        if (StaticVariables.musicStatus) {
            source.PlayOneShot(endHitSplash);
        }
    }

    public void LoadMainmenu() { Invoke("LoadLevel", 0.5f); }
    private void LoadLevel() { SceneManager.LoadScene(2); }
}
