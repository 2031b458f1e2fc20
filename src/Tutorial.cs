/*
 * Runs the menu side of the tutorial. Button handlers set StaticVariables.isTutorialDisplayed, and
 * Update eases the camera toward the tutorial (1) or back to the menu (2). Once the camera crosses
 * an x threshold, Update switches panels and sets the state back to 0. StartTutorial chains
 * StartPart0, activateCollider and startTutorialTeaching through Invoke. Each of these checks
 * isTutorialStarted, so leaving midway stops the chain, and the last link hands over to
 * T_Character. GoToMainmenu and StopTutotialCharacter undo the tutorial objects and restore the
 * menu music.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public Transform mainCam;

    public Transform character;
    public Transform tutorialCharacter;

    public Collider2D pipeHoleCollider;

    public GameObject PipeHole;

    public GameObject TutorialPlatform0;
    public GameObject TutorialPlatform1;
    public GameObject TutorialPlatform2;

    [Space(2f)]
    public GameObject playButton;
    public GameObject tutorialButton;

    public GameObject forceSlider;

    [Space(3f)]
    public GameObject returnPanel;
    public GameObject settingsPanel;
    public GameObject titlePanel;
    public GameObject mainmenuPanel;
    public GameObject tutorialPanel;
    public GameObject worldsPanel;
    public GameObject controlCanvas;
    public GameObject GoBackPanel;

    [Space(3f)]
    public GameObject TutorialPart0Clone;
    public GameObject TutorialPart0;
    public GameObject TutorialPart1;
    public GameObject TutorialPart2;
    public GameObject tutorialParent;

    [Space(2f)]
    public Transform tutorialDestinationPoint;
    public Transform menuDestinationPoint;

    /// <summary>
    /// Fixed in Start: the tutorial target takes only x from its transform, and the menu target
    /// takes only y. The other coordinates are literal values.
    /// </summary>
    Vector3 savedTutorialDestPosition;
    Vector3 savedMenuDestPosition;

    /// <summary>
    /// Set by StartTutorial and cleared by GoToMainmenu. Each delayed step checks it before acting.
    /// </summary>
    bool isTutorialStarted;

    Audio audioComponent;
    public BGMusic bgMusicComponent;
    public GoToSettings settingsComponent;

    void Start()
    {
        audioComponent = GetComponent<Audio>();

        savedTutorialDestPosition = new Vector3(tutorialDestinationPoint.position.x, -0.09046081f, -11f);

        savedMenuDestPosition = new Vector3(-58f, menuDestinationPoint.position.y, -1f);

        forceSlider.SetActive(false);

        pipeHoleCollider.enabled = false;

        isTutorialStarted = false;
    }

    void Update()
    {
        if (StaticVariables.isTutorialDisplayed == 1)
        {
            // Each frame closes 4 * deltaTime of the gap, about 6.7% at 60 fps. The panels and
            // objects below are set again on every frame of state 1.
            mainCam.position = Vector3.Lerp(mainCam.position, savedTutorialDestPosition, 4f * Time.deltaTime);

            titlePanel.SetActive(false);
            mainmenuPanel.SetActive(false);

            pipeHoleCollider.gameObject.transform.parent.gameObject.SetActive(true);
            PipeHole.gameObject.SetActive(true);

            character.gameObject.SetActive(true);

            // The state ends as soon as the camera passes x = -41. This depends on the tutorial
            // destination lying above -41; otherwise the branch keeps running.
            if (mainCam.position.x > -41)
            {
                StaticVariables.isTutorialDisplayed = 0;
                tutorialPanel.SetActive(true);
            }
        }
        else if (StaticVariables.isTutorialDisplayed == 2)
        {
            mainCam.position = Vector3.Lerp(mainCam.position, savedMenuDestPosition, 4f * Time.deltaTime);

            tutorialPanel.SetActive(false);
            controlCanvas.SetActive(false);

            // -57.5 sits just short of the menu target x of -58, which the Lerp only approaches.
            // Starting from -40, the 18-unit gap falls below 0.5 after about 52 frames at 60 fps.
            if (mainCam.position.x < -57.5f)
            {
                GetComponent<GoToSettings>().DisableAnimators();
                StaticVariables.isTutorialDisplayed = 0;

                titlePanel.SetActive(true);
                mainmenuPanel.SetActive(true);
            }
        }
    }

    public void ShowConfirmationPanel()
    {

        // A time scale of 0 freezes Lerp movement, WaitForSeconds and Invoke timers, though Update
        // still runs. StopAllCoroutines affects only this component.
        Time.timeScale = 0f;

        StopAllCoroutines();

        GoBackPanel.SetActive(true);

        controlCanvas.SetActive(false);
    }

    public void ResumeTutorialPanel()
    {

        Time.timeScale = 1f;

        GoBackPanel.SetActive(false);

        controlCanvas.SetActive(true);

    }

    public void GoToTutorial()
    {
        StaticVariables.isTutorialDisplayed = 1;

        audioComponent.normalButtonSound();
    }

    public void GoToMainmenu()
    {
        // Restores the time scale that ShowConfirmationPanel may have set to 0.
        Time.timeScale = 1f;

        audioComponent.normalButtonSound();

        if (T_Character.isTutorialRunning == 1 || isTutorialStarted)
        {
            StaticVariables.canControl = false;

            forceSlider.GetComponent<ScaleMov>().resetSlider();

            isTutorialStarted = false;

            GoBackPanel.SetActive(false);

            T_Character.isTutorialRunning = 0;

            resetTutorialsThings();

            bgMusicComponent.StartMainmenuBG();
        }

        StaticVariables.isTutorialDisplayed = 2;

        // PlayerPrefs.GetInt returns 0 for a missing key, so a player who never finished the
        // tutorial also lands in this branch.
        if (StaticVariables.dialogueStatus == 0 && PlayerPrefs.GetInt("TutorialCompleted") == 0)
        {
            StaticVariables.dialogueStatus = 2;
        }
    }
    void resetTutorialsThings()
    {
        pipeHoleCollider.enabled = false;

        character.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);

        TutorialPart0.SetActive(false);

        TutorialPart1.SetActive(false);

        TutorialPart1.transform.GetChild(0).gameObject.SetActive(false);
        TutorialPart1.transform.GetChild(1).gameObject.SetActive(false);
        TutorialPart1.transform.GetChild(2).gameObject.SetActive(false);


        TutorialPart2.transform.GetChild(0).gameObject.SetActive(false);
        TutorialPart2.transform.GetChild(1).gameObject.SetActive(false);

        character.transform.position = character.GetComponent<T_Character>().defaultPos;

        forceSlider.SetActive(false);

        returnPanel.SetActive(false);
    }

    public void StartTutorial()
    {
        if (StaticVariables.musicStatus)
        {
            bgMusicComponent.TutorialMusic();
        }

        isTutorialStarted = true;
        // The body must be non-kinematic for the upward AddForce in StartPart0 to move it.
        character.GetComponent<Rigidbody2D>().isKinematic = false;

        StaticVariables.dialogueStatus = 1;

        tutorialPanel.SetActive(false);

        controlCanvas.SetActive(true);

        audioComponent.normalButtonSound();

        // The chain fires StartPart0 at 0.5 s, enables the collider at 1.0 s and starts the
        // teaching at 1.7 s.
        Invoke("StartPart0", 0.5f);
    }

    void StartPart0()
    {
        if (isTutorialStarted)
        {
            TutorialPart0.SetActive(true);

            // A single upward push of 3000 in the default Force mode.
            character.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 3000);

            Invoke("activateCollider", 0.5f);

            StaticVariables.isTutorialActive = true;
        }
    }

    void activateCollider()
    {
        if (isTutorialStarted)
        {
            pipeHoleCollider.enabled = true;

            Invoke("startTutorialTeaching", 0.7f);
        }
    }

    void startTutorialTeaching()
    {
        if (isTutorialStarted)
        {
            tutorialCharacter.GetComponent<T_Character>().startTeaching();
        }
    }

    /// <summary>
    /// Passing 1 shows the worlds panel, but only when TutorialCompleted is 1. This method also
    /// runs resetTutorialsThings and switches back to the menu music.
    /// </summary>
    public void StopTutotialCharacter(int showWorldPanel)
    {
        StaticVariables.isTutorialActive = false;

        StaticVariables.canControl = false;

        T_Character.isTutorialRunning = 0;

        forceSlider.GetComponent<ScaleMov>().resetSlider();

        character.GetComponent<T_Character>().StopRoutines();

        PipeHole.gameObject.SetActive(false);

        character.gameObject.SetActive(false);

        TutorialPart0.gameObject.SetActive(false);

        TutorialPart1.gameObject.SetActive(false);

        TutorialPart2.transform.GetChild(0).gameObject.SetActive(false);
        TutorialPart2.transform.GetChild(1).gameObject.SetActive(false);

        if (PlayerPrefs.GetInt("TutorialCompleted") == 1 && showWorldPanel == 1)
        {
            worldsPanel.SetActive(true);
        }

        returnPanel.SetActive(false);

        resetTutorialsThings();

        bgMusicComponent.StartMainmenuBG();
    }

}
