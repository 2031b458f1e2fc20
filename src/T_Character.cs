/*
 * Runs the in-game tutorial. A coroutine polls the static step counter Tutorial_lineNo and, for
 * each step, opens the dialogue box, types a message letter by letter, toggles helper hands and
 * platform colliders, and halts the player's jump. Steps 0 to 2 move on by themselves. Steps 3 to
 * 5 also wait for actionPerformed, which TutorialTrigger sets when the player lands on a platform.
 * The handshake uses isExecuted: a step sets it, TextTransition types the text, and changeState
 * clears it and advances the counter. Hitting a "hurdle" respawns the player at the last saved
 * platform position, and StopRoutines tears everything down.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

using Dallatia;



public class T_Character : MonoBehaviour
{
    public GameObject dialogueBox;

    public GameObject ReturnPanel;

    public GameObject ControlPanel;

    public GameObject tutorialPart1;
    public GameObject tutorialPart2;
    public GameObject tutorialPart3;

    public GameObject forceSlider;

    [Space(2f)]
    public Transform sliderHand;
    public Transform firstJumpHand;
    public Transform secondJumpHand;

    [Space(2f)]
    public GameObject deathEffect;

    private Vector3 previousPos;
    /// <summary>
    /// True while a step's text is being typed. It stops the polling loop from re-running the same
    /// step on each tick.
    /// </summary>
    private bool isExecuted;
    private bool isTransitionDone;

    /// <summary>
    /// Built once in Start from delayTime, so changing delayTime later has no effect on the loop.
    /// </summary>
    WaitForSeconds delay;

    [Space(3f)]
    public float delayTime = 1f;

    Animator anim;

    [HideInInspector]
    public Vector3 defaultPos;
    [HideInInspector]
    public bool actionPerformed;

    [Space(3f)]
    public Text talkingText;
    public Image DialogueBox;

    public Button yesButton;
    public Button noButton;
    public Button okButton;

    string storeText;

    public float letterPause = 0.2f;

    /// <summary>
    /// Static so other components can read the current step; it is reset to 0 by startTeaching and
    /// StopRoutines.
    /// </summary>
    public static int Tutorial_lineNo = 0;
    /// <summary>
    /// 1 while the loop should run. Tutorial sets it to 0, and the loop then exits at its next
    /// check.
    /// </summary>
    public static int isTutorialRunning;



    void Start()
    {
        delay = new WaitForSeconds(delayTime);
        anim = GetComponent<Animator>();

        dialogueBox.gameObject.SetActive(false);

        defaultPos = transform.position;
        transform.position = defaultPos;
    }

    /// <summary>
    /// Called by Tutorial.startTutorialTeaching. It resets the step state before starting the
    /// polling loop.
    /// </summary>
    public void startTeaching()
    {
        forceSlider.SetActive(false);

        dialogueBox.gameObject.SetActive(true);

        dialogueBox.GetComponent<Animator>().SetBool("Open", true);

        actionPerformed = false;

        isTutorialRunning = 1;

        Tutorial_lineNo = 0;

        StartCoroutine(Tutorial_AI_Thinking());
    }


    IEnumerator Tutorial_AI_Thinking()
    {
        // Either flag going false ends the loop and falls through to StopRoutines. Each pass waits
        // delay, 1 s by default, so a step can begin up to that long after the previous one
        // finishes.
        while (isTutorialRunning == 1 && StaticVariables.isTutorialActive)
        {
            if (Tutorial_lineNo == 0 && !isExecuted)
            {
                isExecuted = true;

                storeText = "I'm going to tell you the tutorial";

                StartTransition();

                // Saves the current step index to PlayerPrefs.
                PlayerPrefs.SetInt("Tutorial_lineNo", Tutorial_lineNo);

                // Needs a PropulsionPad on this object. Every step halts the jump this way.
                GetComponent<PropulsionPad>().stopJump();

            }
            else if (Tutorial_lineNo == 1 && !isExecuted)
            {
                isExecuted = true;

                storeText = "This is the Force Bar. Larger fillup means more throw force.";

                forceSlider.SetActive(true);

                tutorialPart2.SetActive(true);

                sliderHand.gameObject.SetActive(true);

                StartTransition();

                // From here the colliders at child paths 0/0 and 0/1 under tutorialPart1 are
                // swapped in turn. Step 3 enables 0/1 and disables 0/0, and step 4 swaps them
                // back, so only one is active at a time.
                tutorialPart1.transform.GetChild(0).transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;

                PlayerPrefs.SetInt("Tutorial_lineNo", Tutorial_lineNo);

                GetComponent<PropulsionPad>().stopJump();
            }
            else if (Tutorial_lineNo == 2 && !isExecuted)
            {
                isExecuted = true;

                storeText = "Hold down tap on the screen and release when slider is half fill";

                forceSlider.SetActive(true);

                tutorialPart2.SetActive(true);

                sliderHand.gameObject.SetActive(false);

                firstJumpHand.gameObject.SetActive(true);

                StartTransition();

                PlayerPrefs.SetInt("Tutorial_lineNo", Tutorial_lineNo);

                GetComponent<PropulsionPad>().stopJump();
            }
            else if (Tutorial_lineNo == 3 && !isExecuted && actionPerformed)//It will wait untill player jump
            {
                dialogueBox.SetActive(true);
                dialogueBox.GetComponent<Animator>().SetBool("Close", false);
                dialogueBox.GetComponent<Animator>().SetBool("Open", true);

                // Control is taken away while the text types. changeState gives it back after
                // steps 2 to 4.
                StaticVariables.canControl = false;

                actionPerformed = false;

                isExecuted = true;

                storeText = "Good, now jump on the other platform";

                firstJumpHand.gameObject.SetActive(false);

                tutorialPart1.transform.GetChild(0).transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;

                tutorialPart1.transform.GetChild(0).transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;

                secondJumpHand.gameObject.SetActive(true);

                StartTransition();

                PlayerPrefs.SetInt("Tutorial_lineNo", Tutorial_lineNo);

                GetComponent<PropulsionPad>().stopJump();
            }
            else if (Tutorial_lineNo == 4 && !isExecuted && actionPerformed)//It will wait untill player jump
            {
                dialogueBox.SetActive(true);
                dialogueBox.GetComponent<Animator>().SetBool("Close", false);
                dialogueBox.GetComponent<Animator>().SetBool("Open", true);

                tutorialPart3.transform.GetChild(0).gameObject.SetActive(true);

                tutorialPart1.transform.GetChild(0).transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
                tutorialPart1.transform.GetChild(0).transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
                firstJumpHand.gameObject.SetActive(true);

                StaticVariables.canControl = false;

                // ShowKnobs runs 0.5 s later and reveals the second child of tutorialPart3, after
                // the first child was shown just above.
                Invoke("ShowKnobs", 0.5f);

                actionPerformed = false;

                isExecuted = true;

                storeText = "Carefully jump on the other platform without touching these knob's hurdle.";

                secondJumpHand.gameObject.SetActive(false);

                StartTransition();

                PlayerPrefs.SetInt("Tutorial_lineNo", Tutorial_lineNo);

                // The tutorial counts as completed from step 4. Tutorial.StopTutotialCharacter
                // reads this key to decide whether to show the worlds panel.
                PlayerPrefs.SetInt("TutorialCompleted", 1);

                GetComponent<PropulsionPad>().stopJump();
            }
            else if (Tutorial_lineNo == 5 && !isExecuted && actionPerformed)//It will wait untill player jump
            {
                PlayerPrefs.SetInt("TutorialCompleted", 1);

                dialogueBox.SetActive(true);

                dialogueBox.GetComponent<Animator>().SetBool("Close", false);

                dialogueBox.GetComponent<Animator>().SetBool("Open", true);

                actionPerformed = false;

                isExecuted = true;

                storeText = "Good, Tutorial is completed. Now its time to play the game.";

                ControlPanel.gameObject.SetActive(false);

                firstJumpHand.gameObject.SetActive(false);

                StartTransition();

                PlayerPrefs.SetInt("Tutorial_lineNo", Tutorial_lineNo);

                PlayerPrefs.SetInt("TutorialCompleted", 1);

                GetComponent<PropulsionPad>().stopJump();
            }

            yield return delay;
        }

        // Reached only when the loop condition fails.
        StopRoutines();
    }



    void ShowKnobs()
    {
        tutorialPart3.transform.GetChild(1).gameObject.SetActive(true);
    }

    void StartTransition()
    {
        StartCoroutine(TextTransition());
    }



    IEnumerator TextTransition()
    {
        // The text is appended to, so it relies on changeState or StopRoutines having emptied
        // talkingText. With letterPause 0.2, the 34-character first line takes 6.8 s to type, and
        // changeState follows 0.7 s later.
        foreach (char letter in storeText.ToCharArray())
        {
            talkingText.text += letter;

            yield return new WaitForSeconds(letterPause);
        }

        // WaitForSeconds and Invoke both follow Time.timeScale, so a paused game also freezes
        // typing and this callback.
        Invoke("changeState", 0.7f);

        storeText = string.Empty;

        yield return 0;
    }

    /// <summary>
    /// The increment comes last, so the checks below refer to the step just finished. After step 2
    /// the counter becomes 3 and the loop waits for a landing. After step 5 it becomes 6, which
    /// matches no branch, so the loop idles until it is stopped.
    /// </summary>
    void changeState()
    {
        talkingText.text = string.Empty;

        isExecuted = false;

        isTransitionDone = true;

        if (Tutorial_lineNo == 2)
        {
            StaticVariables.canControl = true;

            // Starts the box's close animation 1 s later, and DisableDialogueBox deactivates the
            // box 0.8 s after that.
            Invoke("DisableDialogueBox", 1f);
        }

        if (Tutorial_lineNo == 3)
        {
            StaticVariables.canControl = true;

            Invoke("DisableDialogueBox", 1f);
        }

        if (Tutorial_lineNo == 4)
        {
            StaticVariables.canControl = true;

            Invoke("DisableDialogueBox", 1f);
        }

        // Final step: control stays off, the return panel appears and the force slider is hidden.
        if (Tutorial_lineNo == 5)
        {
            StaticVariables.canControl = false;

            ReturnPanel.gameObject.SetActive(true);

            GetComponent<PropulsionPad>().stopJump();

            forceSlider.SetActive(false);

            Invoke("DisableDialogueBox", 1f);
        }

        Tutorial_lineNo++;
    }

    void DisableDialogueBox()
    {
        dialogueBox.GetComponent<Animator>().SetBool("Open", false);
        dialogueBox.GetComponent<Animator>().SetBool("Close", true);

        Invoke("deactivateDialogueBox", 0.8f);
    }

    void deactivateDialogueBox()
    {
        dialogueBox.SetActive(false);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // The sprite is hidden and the effect spawned at once. RespawnPlayer restores the sprite
        // 0.5 s later at previousPos.
        if (col.transform.tag.Equals("hurdle"))
        {
            GetComponent<SpriteRenderer>().enabled = false;

            Instantiate(deathEffect, transform.position, transform.rotation);

            Invoke("RespawnPlayer", 0.5f);
        }
    }

    /// <summary>
    /// Called by TutorialTrigger on landing. Before the first call previousPos is zero, so a death
    /// before any landing respawns at the world origin.
    /// </summary>
    public void setPosition()
    {
        previousPos = transform.position;
    }
    void RespawnPlayer()
    {
        transform.position = previousPos;

        GetComponent<SpriteRenderer>().enabled = true;
    }

    /// <summary>
    /// StopAllCoroutines stops only this component's coroutines, which covers both the loop and the
    /// typing. Only changeState is cancelled, so pending DisableDialogueBox, ShowKnobs or
    /// RespawnPlayer calls still run.
    /// </summary>
    public void StopRoutines()
    {
        StopAllCoroutines();

        CancelInvoke("changeState");

        isExecuted = false;

        forceSlider.SetActive(false);

        dialogueBox.gameObject.SetActive(false);

        dialogueBox.GetComponent<Animator>().SetBool("Open", false);

        actionPerformed = false;

        isTutorialRunning = 0;

        Tutorial_lineNo = 0;

        talkingText.text = string.Empty;
    }
}
