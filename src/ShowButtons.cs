/*
 * Shows the main-menu buttons, including Play and Tutorial only after the tutorial is complete,
 * with a rate prompt after enough levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowButtons : MonoBehaviour {
	public Button playButton,tutorialButton,settingsButton,acheivementsButton,creditsButton,ProfileButton,googleButton,rateItButton;

	private int tutorialCompleted;

	// Use this for initialization
	void Start () {
		tutorialCompleted = PlayerPrefs.GetInt("TutorialCompleted");
	}

	public void showMainmenuButtons(){
		// A missing TutorialCompleted key reads as 0, which keeps both buttons hidden.
		if(tutorialCompleted == 0){
			tutorialButton.gameObject.SetActive(false);
			playButton.gameObject.SetActive(false);
		}
		else{
			playButton.gameObject.SetActive (true);
			tutorialButton.gameObject.SetActive (true);
		}
		settingsButton.gameObject.SetActive (true);
		acheivementsButton.gameObject.SetActive (true);
		ProfileButton.gameObject.SetActive (true);
		googleButton.gameObject.SetActive (true);
		creditsButton.gameObject.SetActive (true);

		// From three levels played, the rate button appears 0.6 s later through Invoke.
		if(PlayerPrefs.GetInt("LevelsPlayed") >= 3){
			Invoke("ShowRateItButton",0.6f);
		}
		else 
			rateItButton.gameObject.SetActive (false);
	}


	void ShowRateItButton(){
		rateItButton.gameObject.SetActive (true);
	}
}
