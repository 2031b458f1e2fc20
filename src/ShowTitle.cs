/*
 * Shows both title objects, then after timeToShow marks the title shown and reveals the menu
 * buttons.
 */
using UnityEngine;

public class ShowTitle : MonoBehaviour {

	public Transform crazyTitle,JumperTitle;
	public float timeToShow = 1.25f;
	public void showTitle(){
		crazyTitle.gameObject.SetActive (true);
		JumperTitle.gameObject.SetActive (true);
		Invoke ("titleShowed",timeToShow); 
	}

	public void titleShowed(){
		StaticVariables.isTitleShowed = true;
		GetComponent<ShowButtons> ().showMainmenuButtons ();
	}
}
