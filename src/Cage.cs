/*
 * Runs a caged character that calls out to the player at intervals and opens its cage once the
 * player holds the key and stays inside its trigger long enough. Update counts genericTimer up to
 * maxGenericTime, picks one of four lines and types it letter by letter in TextTransition;
 * changeState and DeActivateDialog then close the box and set talkStatus back to 0, so the cycle
 * repeats. OnTriggerStay2D starts the rescue, which runs through Invoke delays: RemoveLock,
 * OpenDoor, chickenTalk, startTalk, then the same typing and closing path. At the end,
 * DeActivateDialog calls LevelCompleted on the player's PropulsionPad. isKeyCollected and
 * isLevelCompleted are static, so all cages share them, and each Start clears them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dallatia;

public class Cage : MonoBehaviour
{

    [HideInInspector]
    public GameObject collidedObj;

    public GameObject Effect;
    public GameObject DialogueBox;
    public float letterPause = 0.2f;
    public float maxTime = 15.0f;
    public float maxGenericTime = 15.0f;
    public bool doesTalk = true;
    public bool endDialogue = true;
    [Space(2)]
    public string finishDialogue = "Thank You, others are still in cage, please save them.";

    public static bool isKeyCollected;
    public static bool isLevelCompleted;

    private Audio audioComponent;
    private Transform rightDoor;
    private Transform leftDoor;
    private Transform Chicken;
    private Transform Lock;
    private Text TextDialogueBox;
    private string storedText;
    private float timer;
    private float genericTimer;
    private bool isCompleted;
    private bool allStepsEnded;
    /// <summary>
    /// 0 while the idle timer is counting and 1 once a line is due; DeActivateDialog and stopTalk
    /// set it back to 0.
    /// </summary>
    private int talkStatus;

    private void Awake()
    {
        audioComponent = GameObject.Find("GameManager").GetComponent<Audio>();
    }

    // Use this for initialization
    void Start()
    {
        // Children are expected in a fixed order: 0 is the lock, 2 the left door, 3 the right door
        // and 4 Chicken; child 1 is not used here.
        Lock = transform.GetChild(0).transform;
        Chicken = transform.GetChild(4).transform;
        rightDoor = transform.GetChild(3).transform;
        leftDoor = transform.GetChild(2).transform;

        // The Text is two levels below the box, under the child whose Animator holds the "open"
        // flag.
        TextDialogueBox = DialogueBox.transform.GetChild(0).GetChild(0).GetComponent<Text>();

        isCompleted = false;
        allStepsEnded = false;
        isKeyCollected = false;
        isLevelCompleted = false;
        talkStatus = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (doesTalk)
        {

            if (genericTimer < maxGenericTime && talkStatus == 0 && !isCompleted)
            {
                // The timer grows per frame, not per second: with maxGenericTime 15 a line is due
                // after 150 frames, so the wait depends on frame rate.
                genericTimer += 0.1f;
                if (genericTimer >= maxGenericTime)
                {
                    talkStatus = 1;
                }
            }

            // This can pass in the same frame the timer fills. The timer is then reset while
            // talkStatus stays 1, so neither branch runs again until DeActivateDialog clears it.
            if (genericTimer >= maxGenericTime && talkStatus == 1 && !isCompleted)
            {
                genericTimer = 0.0f;
                DialogueBox.SetActive(true);
                // Random.Range with int arguments excludes the upper bound, so rand is 0 to 3 and
                // exactly one branch runs.
                int rand = Random.Range(0, 4);

                if (rand == 0)
                {
                    storedText = "Save me, stupid ...";
                    audioComponent.birdSound();
                }

                else if (rand == 1)
                {
                    storedText = "Where are you wandering ...";
                    audioComponent.birdSound();
                }

                else if (rand == 2)
                {
                    storedText = "Heyyy ...";
                    audioComponent.birdSound();
                }
                else if (rand == 3)
                {
                    storedText = "Come here ...";
                    audioComponent.birdSound();
                }

                StartTransition();
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag.Equals("Player"))
        {
            isCompleted = false;
            // Leaving the trigger restarts the count, so the player must stay about maxTime/0.1
            // physics steps in a row (150 with the defaults).
            timer = 0.0f;
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        print(col.tag);
        // Runs on each physics step while the player overlaps the trigger; counting starts only
        // once isKeyCollected is true.
        if (col.tag.Equals("Player") && !isCompleted && isKeyCollected)
        {
            timer += 0.1f;
            if (timer > maxTime)
            {
                print("b");
                collidedObj = col.gameObject;
                storedText = string.Empty;
                TextDialogueBox.text = string.Empty;
                // Any speech in progress is cut off before the lock animation; StopAllCoroutines
                // ends a TextTransition that is still typing.
                DialogueBox.transform.GetChild(0).GetComponent<Animator>().SetBool("open", false);
                StopAllCoroutines();
                // The 0.6 s delay lets the box's close animation play before RemoveLock
                // deactivates it.
                Invoke("RemoveLock", 0.6f);
                isCompleted = true;
                timer = 0.0f;
                StaticVariables.canControl = false;
            }
        }
    }

    void RemoveLock()
    {
        DialogueBox.SetActive(false);
        Lock.GetComponent<Animator>().enabled = true;
        Invoke("OpenDoor", 0.4f);
    }

    void OpenDoor()
    {
        audioComponent.whipeUpSound();
        rightDoor.GetComponent<Animator>().enabled = true;
        leftDoor.GetComponent<Animator>().enabled = true;
        Invoke("chickenTalk", 0.1f);
    }

    void chickenTalk()
    {
        // When endDialogue is off there is no closing speech; allStepsEnded is set first, so
        // DeActivateDialog can finish the level at once.
        if (endDialogue)
        {
            DialogueBox.SetActive(true);
            Invoke("startTalk", 0.7f);
            isCompleted = true;
        }
        else
        {
            allStepsEnded = true;
            DeActivateDialog();
        }
    }

    void startTalk()
    {
        if (endDialogue)
        {
            storedText = finishDialogue;
        }
        else
        {
            changeState();
        }
        // This must be true before DeActivateDialog runs at the end of the typing chain, or
        // LevelCompleted is never called.
        allStepsEnded = true;
        StartTransition();
    }

    void StartTransition()
    {
        StartCoroutine(TextTransition());
    }

    /// <summary>
    /// Appends one character every letterPause seconds: a 19-character line at 0.2 s takes 3.8 s,
    /// and changeState follows one second later. Because the text is appended, the box must be
    /// empty before each run, as changeState and the rescue path make sure.
    /// </summary>
    IEnumerator TextTransition()
    {
        foreach (char letter in storedText.ToCharArray())
        {
            TextDialogueBox.text += letter;
            yield return new WaitForSeconds(letterPause);
        }
        Invoke("changeState", 1.0f);

        yield return 0;
    }

    void changeState()
    {
        storedText = TextDialogueBox.text =  string.Empty;
        DialogueBox.transform.GetChild(0).GetComponent<Animator>().SetBool("open", false);
        Invoke("DeActivateDialog", 0.7f);
    }

    void DeActivateDialog()
    {
        talkStatus = 0;
        DialogueBox.SetActive(false);

        // The level ends only when all three hold: collidedObj is set in OnTriggerStay2D,
        // isCompleted is true, and allStepsEnded was set by chickenTalk or startTalk.
        if (collidedObj != null && isCompleted && allStepsEnded)
        {
            collidedObj.GetComponent<PropulsionPad>().LevelCompleted();
        }
    }

    /// <summary>
    /// Clears the rescue state so the stay count can run again from zero.
    /// </summary>
    public void ResetValues()
    {
        isCompleted = false;
        collidedObj = null;
        timer = 0.0f;
    }

    /// <summary>
    /// Closes the box at once, without changeState's 0.7 s delay, and lets the idle timer start
    /// counting again.
    /// </summary>
    public void stopTalk()
    {
        storedText = TextDialogueBox.text = string.Empty;
        DialogueBox.transform.GetChild(0).GetComponent<Animator>().SetBool("open", false);
        talkStatus = 0;
        DialogueBox.SetActive(false);
    }
}
