/*
 * Runs a scripted talking-character dialogue whose progress is the step counter partsDone, saved
 * in PlayerPrefs. AI_Thinking polls every delayTime seconds and picks the line for the current
 * step and flags. TextTransition then types that line one letter per letterPause. 0.7 s after the
 * last letter, changeState marks the line done and either reveals the controls chosen by
 * showButtons or advances partsDone. Button handlers such as changeline, next, skipYes and
 * IncreasePartDone hide the controls, clear isDescisionPending and move partsDone, and the next
 * poll reacts to the new step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MM_Character : MonoBehaviour
{
	private WaitForSeconds delay;
	public float delayTime = 1f;
	public float letterPause = 0.2f;
	private Animator anim;
	/// <summary>
	/// Loaded from the TimesCompleted key; the rating question needs at least 4 and resets both
	/// this and the key to 0 when it is asked.
	/// </summary>
	public static int completionForRate;
	/// <summary>
	/// Must be true, along with the count above, for the rating question; cleared when that
	/// question is shown.
	/// </summary>
	public static bool completedAnyLevel;
	/// <summary>
	/// True while a question waits for an answer; it blocks the poll steps for partsDone 2 to 4 and
	/// 6, and the skip prompt.
	/// </summary>
	private bool isDescisionPending;
	/// <summary>
	/// False while a line is still being typed; changeState sets it true, which lets the poll move
	/// on to the next step.
	/// </summary>
	private bool isTransitionDone;
	/// <summary>
	/// Gates the return greeting; true from Start and cleared only by the rewind branch of
	/// startTalking.
	/// </summary>
	private bool isExecuted;
	private int partsDone;
	/// <summary>
	/// Selects what changeState reveals: 1 the yes and no buttons, 2 the input field and OK, 3 the
	/// rating buttons, 4 the tutorial yes button; any other value advances partsDone instead.
	/// </summary>
	private int showButtons;
	private string storeText;
	/// <summary>
	/// Static, so once the skip prompt has been asked it stays suppressed across instances until
	/// IncreasePartDone resets it to 0.
	/// </summary>
	private static int haveSaid = 0;

	public GameObject tutorialPipeHole;
	public GameObject tutorialCharacter;
	public GameObject dialogueBox;
	public GameObject tutorialPanel;


	[Space (3)]//used to create a gap
	public Text talkingText;

	public InputField inputField;

	public Image DialogueBox;

	public Button RateItButton;

	public Button yesButton;	
	public Button noButton;
	public Button okButton;
	public Button rateUsButtonYes;
	public Button rateUsButtonNo;
	public Button tutorialButtonYes;
	public Button tutorialButton;
	public Button playButton;

	void Start ()
	{
		delay = new WaitForSeconds(delayTime);
		anim = GetComponent<Animator>();
		gameObject.SetActive (false);
		yesButton.gameObject.SetActive (false);
		noButton.gameObject.SetActive (false);
		inputField.gameObject.SetActive (false);
		okButton.gameObject.SetActive (false);
		dialogueBox.gameObject.SetActive (false);
		tutorialButton.gameObject.SetActive (false);

		isDescisionPending = false;
		isTransitionDone = false;
		isExecuted = true;
		showButtons = 0;
		partsDone = 0;
		// The saved step replaces the 0 above, so the dialogue resumes at the step where it was
		// left.
		partsDone = PlayerPrefs.GetInt ("partsDone");
		completionForRate = PlayerPrefs.GetInt ("TimesCompleted");
	}

	public void disableDialogueBox()
	{
		
		dialogueBox.gameObject.SetActive (false);
		talkingText.text = string.Empty;
	}

	/// <summary>
	/// Answer handler that hides every decision control and advances one step with no upper cap.
	/// Setting isTransitionDone lets the next poll act on the new step at once; answering at step 4
	/// gives step 5, and the poll then types the tutorial-button line.
	/// </summary>
	public void changeline(int selectionNo)
	{
		isTransitionDone = true;
		talkingText.text = string.Empty;
		isDescisionPending = false;
		okButton.gameObject.SetActive (false);
		inputField.gameObject.SetActive (false);
		inputField.text = string.Empty;
		yesButton.gameObject.SetActive (false);
		noButton.gameObject.SetActive (false);
		tutorialButtonYes.gameObject.SetActive (false);
		rateUsButtonYes.gameObject.SetActive (false);
		rateUsButtonNo.gameObject.SetActive (false);
		partsDone++;
		PlayerPrefs.SetInt ("partsDone", partsDone);
	}

	/// <summary>
	/// Advances only on valid input: at step 2 the text needs at least 3 characters, and at step 3
	/// exactly 2, matching the limits set in changeState. At step 6, with the rating or yes/no
	/// buttons in play, it advances and closes the dialogue.
	/// </summary>
	public void next()
	{
		if(inputField.text != string.Empty)
		{
			if(partsDone == 2 && inputField.text.Length >= 3)
			{
				moveNext();
			}
			else if(partsDone == 3 && inputField.text.Length == 2)
			{
				moveNext();
			}
		}
		if (partsDone == 6 && (showButtons == 3)) {
			moveNext ();
			deActivateDialogue ();
		}
		if (partsDone == 6 && (showButtons == 1)) {
			moveNext ();
			deActivateDialogue ();
		}
	}
	/// <summary>
	/// Stops counting at 6, so an answer given at step 6 leaves partsDone at 6.
	/// </summary>
	void moveNext()
	{
		inputField.text = string.Empty;
		talkingText.text = string.Empty;
		isDescisionPending = false;
		isTransitionDone = true;
		okButton.gameObject.SetActive (false);
		rateUsButtonYes.gameObject.SetActive (false);
		rateUsButtonNo.gameObject.SetActive (false);
		inputField.gameObject.SetActive (false);
		yesButton.gameObject.SetActive (false);
		noButton.gameObject.SetActive (false);
		if (partsDone < 6) {
			partsDone++;
			PlayerPrefs.SetInt ("partsDone", partsDone);
		}
	}

	/// <summary>
	/// Acts only at step 5 while showButtons is still 1, before the poll resets it to 0. It hides
	/// the tutorial figures, closes the box, shows the tutorial and play buttons and marks the
	/// tutorial completed.
	/// </summary>
	public void skipTutorial()
	{
		if (showButtons == 1 && partsDone == 5) {
			StaticVariables.dialogueStatus = 3;
			tutorialCharacter.SetActive(false);
			tutorialPipeHole.SetActive(false);
			talkingText.text = string.Empty;
			storeText = string.Empty;
			dialogueBox.GetComponent<Animator>().SetBool("Open",false);
			dialogueBox.GetComponent<Animator>().SetBool("Close",true);
			tutorialButton.gameObject.SetActive (true);
			playButton.gameObject.SetActive(true);
			PlayerPrefs.SetInt ("TutorialCompleted", 1);
			Invoke ("resetDialogueAnimParams", 0.8f);
		}
	}
	
	/// <summary>
	/// Runs the same close sequence for the tutorial or skip question at step 4 or 6, but hides the
	/// play button instead of showing it.
	/// </summary>
	public void resetTutorial() {
		if (showButtons == 1 || showButtons == 4) {
			if (partsDone == 4 || partsDone == 6) {
				talkingText.text = string.Empty;
				storeText = string.Empty;
				dialogueBox.GetComponent<Animator> ().SetBool ("Open", false);
				dialogueBox.GetComponent<Animator> ().SetBool ("Close", true);
				tutorialButton.gameObject.SetActive (true);
				playButton.gameObject.SetActive (false);
				Invoke ("resetDialogueAnimParams", 0.8f);
				PlayerPrefs.SetInt ("TutorialCompleted", 1);
			}
		}
	}

	/// <summary>
	/// With the tutorial unfinished and partsDone between 1 and 5, isTransitionDone is set so the
	/// poll repeats the current step. With partsDone at 6 or more, it rewinds to 3 with isExecuted
	/// false. The poll then types "You came back !!!", and that line's changeState moves to step 4,
	/// the tutorial question. Once the tutorial is completed, only a partsDone of 6 or more starts
	/// the loop.
	/// </summary>
	public void startTalking()
	{
		if(PlayerPrefs.GetInt("TutorialCompleted") == 0 && partsDone < 6)
		{
			if(partsDone >=1 && partsDone <= 5)
				isTransitionDone = true;
			dialogueBox.gameObject.SetActive (true);
			StartCoroutine(AI_Thinking());
		}
		else if( PlayerPrefs.GetInt("TutorialCompleted") == 0 && partsDone >= 6)
		{
			isExecuted = false;
			partsDone = 3;
			dialogueBox.gameObject.SetActive (true);
			StartCoroutine(AI_Thinking());
		}
		if(partsDone>=6)
		{
			dialogueBox.gameObject.SetActive (true);
			StartCoroutine (AI_Thinking ());
		}
	}

	IEnumerator AI_Thinking()
	{
		while(true)
		{
			// isTransitionDone is set before typing so later passes skip this greeting; the line's
			// changeState then moves to step 1.
			if (partsDone == 0 && !isTransitionDone)
			{
				dialogueBox.GetComponent<Animator>().SetBool("Open",true);
				storeText = "Hello there !!!";
				isTransitionDone = true;
				StartTransition ();
			}

			else if (partsDone != 0 && !isTransitionDone && !isExecuted)
			{
				dialogueBox.GetComponent<Animator>().SetBool("Open",true);
				storeText = "You came back !!!";
				isExecuted = true;
				StartTransition ();
			}


			if (partsDone == 1 && isTransitionDone)
			{
				
				dialogueBox.GetComponent<Animator>().SetBool("Open",true);
				talkingText.text = string.Empty;
				storeText = "I think, your new here.";
				StartTransition ();
				// Cleared after starting so this step fires once; its changeState advances to step
				// 2.
				isTransitionDone = false;
			}


			// Steps 2 and 3 fall straight through, so a pass that starts at step 2 reaches the
			// step-4 question within the same pass.
			if (partsDone == 2 && isTransitionDone && !isDescisionPending)
			{
				partsDone = 3;
			}
			if (partsDone ==3 && isTransitionDone && !isDescisionPending)
			{
				partsDone = 4;
			}
			if (partsDone == 4 && isTransitionDone && !isDescisionPending)
			{
				dialogueBox.GetComponent<Animator>().SetBool("Open",true);
				showButtons = 1;
				talkingText.text = string.Empty;
				isTransitionDone = false;
				storeText = "Do you want to start from tutorial?";
				StartTransition ();
				isDescisionPending = true;
			}
			if (partsDone == 5 && isTransitionDone)
			{
				dialogueBox.GetComponent<Animator>().SetBool("Open",true);
				showButtons = 0;
				talkingText.text = string.Empty;
				isTransitionDone = false;
				storeText = "Tap the tutorial button...";
				StaticVariables.dialogueStatus = 3;
				StartTransition ();
				tutorialButton.gameObject.SetActive (true);
			}

			// Runs only after the tutorial is completed. The rating question also needs IsRated at
			// 0, at least 4 completions and a completed level; otherwise the box is hidden.
			// isTransitionDone stays true so the branch does not repeat while the answer is
			// pending.
			if (partsDone == 6 && isTransitionDone == false && isDescisionPending == false && PlayerPrefs.GetInt ("TutorialCompleted") == 1) {
				if (PlayerPrefs.GetInt ("IsRated") == 0 && completionForRate >= 4 && completedAnyLevel) {
					completedAnyLevel = false;
					completionForRate = 0;
					PlayerPrefs.SetInt ("TimesCompleted", 0);
					dialogueBox.GetComponent<Animator> ().SetBool ("Open", true);
					showButtons = 3;
					talkingText.text = string.Empty;
					isTransitionDone = true;
					storeText = "Do you want to Rate it ?";
					StaticVariables.dialogueStatus = 3;
					StartTransition ();
					tutorialButton.gameObject.SetActive (true);
					isDescisionPending = true;
				} else {
					dialogueBox.SetActive (false);
				}
			}

			if (partsDone >= 7 ) {
				dialogueBox.GetComponent<Animator> ().SetBool ("Open", false);
				dialogueBox.SetActive (false);
			}

			// Armed when IncreasePartDone sets dialogueStatus to 2; setting haveSaid to 1 and
			// dialogueStatus to 4 keeps the prompt from being asked twice.
			if (StaticVariables.dialogueStatus == 2 && haveSaid == 0 && isDescisionPending == false && PlayerPrefs.GetInt ("TutorialCompleted") == 0) {
				haveSaid = 1;
				showButtons = 4;
				dialogueBox.SetActive (true);
				dialogueBox.GetComponent<Animator> ().SetBool ("Open", true);
				talkingText.text = string.Empty;
				isTransitionDone = false;
				storeText = "Do you want to skip the tutorial?";
				StartTransition ();
				StaticVariables.dialogueStatus = 4;
				isDescisionPending = true;
			}

			yield return delay;
		}
	}

	public void removeSkipDialogue()
	{
		// With the tutorial completed this suppresses the skip prompt and hides the box. The
		// coroutine runs on this component, so the line is still typed, and because showButtons is
		// 0 its changeState advances partsDone.
		if (PlayerPrefs.GetInt ("TutorialCompleted") == 1) {
			showButtons = 0;
			haveSaid = 1;
			if (!dialogueBox.activeInHierarchy) {
				dialogueBox.SetActive (true);
			}
			tutorialButtonYes.gameObject.SetActive (false);
			dialogueBox.SetActive(false);
			dialogueBox.GetComponent<Animator> ().SetBool ("Open", false);
			talkingText.text = string.Empty;
			isTransitionDone = false;
			storeText = "Do you want to skip the tutorial?";
			StartTransition ();
			isDescisionPending = true;
		}
	}

	void StartTransition()
	{
		StartCoroutine (TextTransition());
	}

	IEnumerator TextTransition()
	{
		// storeText is cleared only after the last letter has been appended.
		foreach (char letter in storeText.ToCharArray())
		{
			talkingText.text += letter;
			yield return new WaitForSeconds (letterPause);
		}
		Invoke("changeState",0.7f);
		storeText = string.Empty;
		yield return 0;
	}
	/// <summary>
	/// With showButtons 0 at step 1, this writes 2 to partsDone and to PlayerPrefs.
	/// </summary>
	void changeState()
	{
		isTransitionDone = true;

		if(showButtons == 1)
		{
			yesButton.gameObject.SetActive(true);
			noButton.gameObject.SetActive(true);

		}
		else if (showButtons == 2)
		{
			inputField.gameObject.SetActive(true);
			
			if (partsDone == 2)
			{
				inputField.contentType = InputField.ContentType.Name;
				inputField.characterLimit = 12;
			}
			if (partsDone == 3)
			{
				inputField.contentType = InputField.ContentType.IntegerNumber;
				inputField.characterLimit = 2;
			}
			okButton.gameObject.SetActive(true);

		}
		else if (showButtons == 3)
		{
			// While the tutorial panel is open, the rating buttons are not shown.
			if (tutorialPanel.activeInHierarchy == true) {
				return;
			} else {
				rateUsButtonNo.gameObject.SetActive(true);
				rateUsButtonYes.gameObject.SetActive(true);
			}

		}
		else if (showButtons == 4) {
			tutorialButtonYes.gameObject.SetActive (true);
		}
		else
		{
			partsDone++;
			PlayerPrefs.SetInt ("partsDone", partsDone);
		}

		// Lines typed with dialogueStatus 3, such as the tutorial-button line, close themselves
		// 0.7 s later unless the question is the rating one.
		if (StaticVariables.dialogueStatus == 3 && showButtons != 3)
		{
			Invoke ("deActivateDialogue", 0.7f);	
		}


	}

	void deActivateDialogue ()
	{
		dialogueBox.GetComponent<Animator>().SetBool("Open",false);
		dialogueBox.GetComponent<Animator>().SetBool("Close",true);
		talkingText.text = string.Empty;
		storeText = string.Empty;
		// Resetting the status stops the auto-close check in changeState from firing again.
		StaticVariables.dialogueStatus = 0;
		// Clearing Close and hiding the box happen 0.8 s after Close is set.
		Invoke ("resetDialogueAnimParams",0.8f);
	}

	void resetDialogueAnimParams()
	{
		dialogueBox.GetComponent<Animator>().SetBool("Close",false);
		dialogueBox.gameObject.SetActive (false);
	}

	/// <summary>
	/// Moves only step 5 to 6. If the tutorial is unfinished, it arms the skip prompt by setting
	/// dialogueStatus to 2 and haveSaid to 0.
	/// </summary>
	public void IncreasePartDone()
	{
		if (partsDone == 5) {
			partsDone++;
			PlayerPrefs.SetInt ("partsDone", partsDone);
		}
		if(PlayerPrefs.GetInt("TutorialCompleted") == 0)
			StaticVariables.dialogueStatus = 2;
		isDescisionPending = false;
		haveSaid = 0;
		okButton.gameObject.SetActive (false);
		rateUsButtonYes.gameObject.SetActive (false);
		rateUsButtonNo.gameObject.SetActive (false);
		inputField.gameObject.SetActive (false);
		yesButton.gameObject.SetActive (false);
		noButton.gameObject.SetActive (false);
		if(PlayerPrefs.GetInt("TutorialCompleted") == 1)
			tutorialButtonYes.gameObject.SetActive (false);
	}

	/// <summary>
	/// deActivateDialogue runs last and sets dialogueStatus to 0, so the 2 written by
	/// IncreasePartDone does not remain.
	/// </summary>
	public void tutorialNO()
	{
		tutorialButtonYes.gameObject.SetActive (false);
		IncreasePartDone ();
		deActivateDialogue ();
	}

	/// <summary>
	/// Unconditional skip that hides every decision control, shows the play button, closes the box
	/// and marks the tutorial completed.
	/// </summary>
	public void skipYes()
	{
		isDescisionPending = false;
		StaticVariables.dialogueStatus = 3;
		okButton.gameObject.SetActive (false);
		rateUsButtonYes.gameObject.SetActive (false);
		rateUsButtonNo.gameObject.SetActive (false);
		inputField.gameObject.SetActive (false);
		yesButton.gameObject.SetActive (false);
		noButton.gameObject.SetActive (false);
		tutorialButtonYes.gameObject.SetActive (false);
		playButton.gameObject.SetActive(true);
		tutorialCharacter.SetActive(false);
		tutorialPipeHole.SetActive(false);
		talkingText.text = string.Empty;
		storeText = string.Empty;
		dialogueBox.GetComponent<Animator>().SetBool("Open",false);
		dialogueBox.GetComponent<Animator>().SetBool("Close",true);
		PlayerPrefs.SetInt ("TutorialCompleted", 1);
		Invoke ("resetDialogueAnimParams", 0.8f);
	}

	public void RateIt() {
		// Setting IsRated to 1 keeps the rating question from being asked again; the store page
		// opens afterwards.
		PlayerPrefs.SetInt ("IsRated", 1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.TheMaker.jumper.crazy&hl=en");
	}
}
