/*
 * Runs the main menu. Awake writes default settings on first run, and Start loads the saved sound,
 * music and prediction-line settings into StaticVariables and shows the matching on/off switches.
 * Button handlers only set StaticVariables.isSettingsDisplayed or isWorldDisplayed to 1 (go out)
 * or 2 (come back). Update then moves the camera each frame and, once it passes a threshold, sets
 * the flag back to 0 and swaps the panels. The settings toggles flip a flag, save it to
 * PlayerPrefs as 1 or 0, play a button sound and swap the switch images.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GoToSettings : MonoBehaviour
{
    [Space(3)]
    public GameObject settingsPanel;
    public GameObject creditsPanel;
    public GameObject titlePanel;
    public GameObject mainmenuPanel;
    public GameObject worldsPanel;

    [Space(3)]
    public GameObject SoundOn;
    public GameObject SoundOff;

    [Space(1)]
    public GameObject MusicOn;
    public GameObject MusicOff;

    [Space(1)]
    public GameObject predictLineOn;
    public GameObject predictLineOff;

    [Space(3)]
    public List<Button> mainmenuButtons = new List<Button>();
    [Space(2)]
    public List<Image> Titles = new List<Image>();

    public Transform mainCam;
    public Transform settingsDestinationPoint;
    public Transform worldsDestinationPoint;
    public Transform menuDestinationPoint;

    public Transform pipeHole;
    public Transform character;
    public Transform part0;
    public Transform part1;
    /// <summary>
    /// Camera targets built in Start. The menu and settings targets take only y from their points,
    /// and the worlds target takes only x; the other axes are fixed values.
    /// </summary>
    Vector3 savedSettingDestPosition;
    Vector3 savedMenuDestPosition;
    Vector3 savedWorldDestPosition;
    /// <summary>
    /// Picks which panel the shared settings path opens and closes. Credits sets it, and it is
    /// cleared once the camera is back at the menu.
    /// </summary>
    bool showCredits = false;
    Vector3 defaultMidSize;
    Vector3 defaultLargerSize;
    Quaternion defaultRotation;
    Audio audioComponent;
    public BGMusic bgMusicComponent;
    private void Awake()


    {
        // GetInt returns 0 for a missing key, so on first run all three settings default to on.
        // Writing GameSession = 1 keeps this block from running again.
        if (PlayerPrefs.GetInt("GameSession") == 0)
        {
            PlayerPrefs.SetInt("soundStatus", 1);
            PlayerPrefs.SetInt("musicStatus", 1);
            PlayerPrefs.SetInt("predictionLineStatus", 1);
            PlayerPrefs.SetInt("GameSession", 1);
        }     

    }
    // Use this for initialization
    void Start()
    {

       

        audioComponent = GetComponent<Audio>();
        // Scales and rotation are captured once here so DisableAnimators can restore them when it
        // stops the animators.
        defaultMidSize = mainmenuButtons[1].transform.localScale;
        defaultLargerSize = mainmenuButtons[0].transform.localScale;
        defaultRotation = mainmenuButtons[5].transform.rotation;
        savedSettingDestPosition = new Vector3(-58, settingsDestinationPoint.position.y, -11);
        // Both return paths lerp toward this target. The exit checks in Update end each return
        // once the camera is close to it.
        savedMenuDestPosition = new Vector3(-58, menuDestinationPoint.position.y, -1);
        savedWorldDestPosition = new Vector3(worldsDestinationPoint.position.x, -0.09046081f, -11);

        pipeHole.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("soundStatus")==1)
        {
            StaticVariables.soundStatus = true;
        }
        else
        {
            StaticVariables.soundStatus = false;
        }

        if (PlayerPrefs.GetInt("musicStatus")==1)
        {
            StaticVariables.musicStatus = true;
        }
        else
        {
            StaticVariables.musicStatus = false;
            // With music saved as off, the background music is stopped at once; when it is on,
            // nothing here starts it.
            bgMusicComponent.stopBG();
        }

        if (PlayerPrefs.GetInt("predictionLineStatus")==1)
        {
            StaticVariables.predictLineStatus = true;
        }
        else
        {
            StaticVariables.predictLineStatus = false;
        }

        // Each switch pair follows the flags just loaded, showing one of On or Off.
        if (StaticVariables.soundStatus)
        {
            SoundOff.SetActive(false);
            SoundOn.SetActive(true);
        }
        else
        {
            SoundOff.SetActive(true);
            SoundOn.SetActive(false);
        }

        if (StaticVariables.musicStatus)
        {
            MusicOff.SetActive(false);
            MusicOn.SetActive(true);
        }
        else
        {
            MusicOff.SetActive(true);
            MusicOn.SetActive(false);
        }

        if (StaticVariables.predictLineStatus)
        {
            predictLineOff.SetActive(false);
            predictLineOn.SetActive(true);
        }
        else
        {
            predictLineOff.SetActive(true);
            predictLineOn.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // State 1 moves the camera up to settings or credits, and state 2 moves it back to the
        // menu. Each branch ends by setting the state to 0.
        if (StaticVariables.isSettingsDisplayed == 1)
        {
            // Rises 5 units a second, whatever the frame rate.
            mainCam.position = new Vector3(mainCam.position.x,
                                            mainCam.position.y + 5 * Time.deltaTime,
                                            mainCam.position.z);
            titlePanel.SetActive(false);
            mainmenuPanel.SetActive(false);
            // Example: a camera starting at y 0 and rising 5 units a second passes 5.5 after about
            // 1.1 seconds. Then the state returns to 0 and the settings or credits panel appears.
            if (mainCam.position.y > 5.5f)
            {
                StaticVariables.isSettingsDisplayed = 0;
                if (!showCredits)
                {
                    settingsPanel.SetActive(true);
                }
                else
                {
                    creditsPanel.SetActive(true);
                }
            }
        }
        else if (StaticVariables.isSettingsDisplayed == 2)
        {
            // Lerp with 4 * deltaTime covers a share of the remaining distance each frame. The
            // camera slows as it nears the target and never lands exactly on it, so the exit check
            // uses a threshold rather than equality.
            mainCam.position = Vector3.Lerp(mainCam.position,
                                           savedMenuDestPosition,
                                            4 * Time.deltaTime);
                                             
            // The open panel is hidden on every frame of the return; showCredits decides which one
            // that is.
            if (!showCredits)
            {
                settingsPanel.SetActive(false);
            }
            else
            {
                creditsPanel.SetActive(false);
            }

            if (mainCam.position.y < -0.05f)
            {
                StaticVariables.isSettingsDisplayed = 0;
                // Once the menu reappears, DisableAnimators returns the buttons to their stored
                // scale and rotation.
                StaticVariables.disableAnimators = true;
                showCredits = false;
                DisableAnimators();
                titlePanel.SetActive(true);
                mainmenuPanel.SetActive(true);
            }
        }

        // The settings and worlds flags are checked independently, so both transitions run in the
        // same frame if both are set.
        if (StaticVariables.isWorldDisplayed == 1)
        {
          

            mainCam.position = Vector3.Lerp(mainCam.position,
                                            savedWorldDestPosition,
                                            4 * Time.deltaTime);

            titlePanel.SetActive(false);
            mainmenuPanel.SetActive(false);

            // These objects are hidden on every frame of the move, not just once.
            pipeHole.gameObject.SetActive(false);
            character.gameObject.SetActive(false);
            part0.gameObject.SetActive(false);
            part1.gameObject.SetActive(false);

            // The worlds view counts as reached once x passes -41, before the lerp gets close to
            // the target's x. The return below likewise stops at x below -57.5, near the menu
            // target's x of -58.
            if (mainCam.position.x>-41f)
            {
                StaticVariables.isWorldDisplayed = 0;

                worldsPanel.SetActive(true);
            }
          
        }
        else if (StaticVariables.isWorldDisplayed==2)
        {
            mainCam.position = Vector3.Lerp(mainCam.position,
                                            savedMenuDestPosition,
                                            4 * Time.deltaTime);

            worldsPanel.SetActive(false);

            if (mainCam.position.x<-57.5f)
            {
                
                DisableAnimators();
                StaticVariables.isWorldDisplayed = 0;

                titlePanel.SetActive(true);
                mainmenuPanel.SetActive(true);

                // The pipe hole and character hidden for the worlds screen are shown again, as on
                // load; the tutorial parts stay off until the tutorial starts them.
                pipeHole.gameObject.SetActive(true);
                character.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Credits uses the same camera path as settings; only showCredits decides which panel opens.
    /// </summary>
    public void Credits()
    {
        showCredits = true;
        StaticVariables.isSettingsDisplayed = 1;
        audioComponent.normalButtonSound();
    }
    public void activateWorldsPanel()
    {
        StaticVariables.isWorldDisplayed = 1;
        audioComponent.playbuttonSound();
    }

    public void activateSettingsPanel()
    {
        StaticVariables.isSettingsDisplayed = 1;
        audioComponent.normalButtonSound();

    }

    public void SettingsToMenu()
    {
        StaticVariables.isSettingsDisplayed = 2;
        audioComponent.normalButtonSound();
    }

    public void WorldsToMenu()
    {
        // Resets WorldSelection.selectedWorld to 0 before the camera heads back.
        WorldSelection.selectedWorld = 0;
        StaticVariables.isWorldDisplayed = 2;
        audioComponent.normalButtonSound();
    }

    //call it only in gameplay, when menu music should be off
    public void StopMusic()
    {
        // Only the music and its switch are turned off; the stored preference and
        // StaticVariables.musicStatus stay on so ReStartMusic can restore it.
        if (StaticVariables.musicStatus)
        {            
            audioComponent.buttonOffSound();
            MusicOff.SetActive(true);
            MusicOn.SetActive(false);
            bgMusicComponent.stopBG();
        }
    }

    public void ReStartMusic()
    {
        // Music comes back only while the setting is still on, which StopMusic leaves untouched.
        // If the player turned music off in settings, this does nothing.
        if (StaticVariables.musicStatus)
        {
            PlayerPrefs.SetInt("musicStatus", 1);
            audioComponent.buttonOnSound();
            bgMusicComponent.mainmenuBackgroundMusic();
            MusicOff.SetActive(false);
            MusicOn.SetActive(true);
        }
      
    }

    //settings background music
    public void Music()
    {
        // Each press flips the flag and saves the new value as 1 or 0, which Start reads back on
        // the next load.
        StaticVariables.musicStatus = !StaticVariables.musicStatus;
        if (StaticVariables.musicStatus)
        {
            PlayerPrefs.SetInt("musicStatus", 1);
            audioComponent.buttonOnSound();
            bgMusicComponent.mainmenuBackgroundMusic();
            MusicOff.SetActive(false);
            MusicOn.SetActive(true);
        }
        else
        {
            audioComponent.buttonOffSound();
            MusicOff.SetActive(true);
            MusicOn.SetActive(false);
            PlayerPrefs.SetInt("musicStatus", 0);
            bgMusicComponent.stopBG();
        }
    }

    //settings Sound Effects
    public void Sound()
    {
        // Same save-and-swap pattern as Music, but only the flag, the saved value and the switch
        // change.
        StaticVariables.soundStatus = !StaticVariables.soundStatus;
        if (StaticVariables.soundStatus)
        {            
            audioComponent.buttonOnSound();
            PlayerPrefs.SetInt("soundStatus", 1);
            SoundOff.SetActive(false);
            SoundOn.SetActive(true);
        }
        else
        {
            audioComponent.buttonOffSound();
            PlayerPrefs.SetInt("soundStatus", 0);
            SoundOff.SetActive(true);
            SoundOn.SetActive(false);            
        }
    }

    public void PredictionLine()
    {
        // Same save-and-swap pattern as Sound.
        StaticVariables.predictLineStatus = !StaticVariables.predictLineStatus;
        if (StaticVariables.predictLineStatus)
        {
            PlayerPrefs.SetInt("predictionLineStatus", 1);
            audioComponent.buttonOnSound();
            predictLineOff.SetActive(false);
            predictLineOn.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("predictionLineStatus", 0);
            audioComponent.buttonOffSound();
            predictLineOff.SetActive(true);
            predictLineOn.SetActive(false);
        }
    }

    //call this to disable main menu jolly animations
    public void DisableAnimators()
    {       

        // Resets each button by its index. Index 0 gets the larger scale and is shown when
        // TutorialCompleted is 1, though it is never hidden here. Indexes 1 to 4 and 6 get the mid
        // scale, and index 5 gets its rotation back. Any index past 6 only has its animator turned
        // off.
        for (int x=0;x<mainmenuButtons.Count;x++)
        {
            mainmenuButtons[x].GetComponent<Animator>().enabled = false;

            if (x==0)
            {
                if (PlayerPrefs.GetInt("TutorialCompleted")==1)
                {
                    mainmenuButtons[x].gameObject.SetActive(true);
                }
                mainmenuButtons[x].transform.localScale = defaultLargerSize;
            }
            else if (x>=1 && x<=4)
            {
                mainmenuButtons[x].transform.localScale = defaultMidSize;
            }
            else if (x==5)
            {
                mainmenuButtons[x].transform.rotation = defaultRotation;
            }

            if (x==6)
            {
                mainmenuButtons[x].transform.localScale = defaultMidSize;
            }
        }

        Titles[0].GetComponent<Animator>().enabled = false;
        Titles[1].GetComponent<Animator>().enabled = false;
    }
}
