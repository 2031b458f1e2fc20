/*
 * Plays menu and tutorial music on the AudioSource components of this object, but only while
 * StaticVariables.musicStatus is on; otherwise it stops them. The static dontPlay flag lives for
 * the whole run, so the first Start plays the ambient clip and every later Start plays the
 * background clip. In the scene with build index 2 the background and tutorial clips go to the
 * second source, and elsewhere to the first. Other scripts, such as CameraMoveDown, call the
 * public methods to switch clips later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BGMusic : MonoBehaviour {

    private AudioSource[] source;
    static bool dontPlay = false;

    public AudioClip mainmenuAmbient;
    public AudioClip mainmenuBackground;
    public AudioClip tutorialBackground;

    // Use this for initialization
    void Start() {
        // Sources are indexed in component order; index 1 is used only in scene 2, so that scene
        // needs at least two AudioSources on this object.
        source = GetComponents<AudioSource>();

        if(dontPlay == false)
        {
            mainmenuAmbientMusic();
            dontPlay = true;
        }
        else
        {
		    mainmenuBackgroundMusic();
        }
        
    }

    public void mainmenuAmbientMusic()
    {
        if (StaticVariables.musicStatus)
        {
            source[0].clip = mainmenuAmbient;
            source[0].Play();
        }
        else
        {
            stopBG();
        }
    }

    public void mainmenuBackgroundMusic()
    {
        if (StaticVariables.musicStatus)
        {
            if(SceneManager.GetActiveScene().buildIndex == 2)
            {
                source[1].clip = mainmenuBackground;
                source[1].Play();
            }
            else
            {
                source[0].clip = mainmenuBackground;
                source[0].Play();
            }
        }
        else
        {
            stopBG();
        }
    }

    public void TutorialMusic()
    {
        if (StaticVariables.musicStatus)
        {
            if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                source[1].clip = tutorialBackground;
                source[1].Play();
            }
        }
    }

    public void StartMainmenuBG()
    {
        if (StaticVariables.musicStatus)
        {
            if (SceneManager.GetActiveScene().buildIndex == 2)
            {
                source[1].clip = mainmenuBackground;
                source[1].Play();
            }
        }
    }

    /// <summary>
    /// Stops the first source in every scene and the second only in scene 2, which matches where
    /// the clips are played.
    /// </summary>
    public void stopBG()
    {
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            source[1].Stop();
        }

        source[0].Stop();
    }
}
