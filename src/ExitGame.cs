/*
 * Opens a quit confirmation panel on Escape or through ExitPanel and pauses the game by setting
 * Time.timeScale to 0. NoFunction hides the panel and resumes the game; YesFunction resumes it and
 * quits the application.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {

    private Audio audioComponent;
    public GameObject gameExit_canvas;

    private void Start()
    {
        // The Audio component must be on this same object.
        audioComponent = GetComponent<Audio>();
    }

    void Update () {

		if(Input.GetKeyUp(KeyCode.Escape))
        {
            audioComponent.alertSound();
            Time.timeScale = 0.0f;
            gameExit_canvas.SetActive(true);
        }
		
	}

    public void ExitPanel()
    {
        audioComponent.alertSound();
        Time.timeScale = 0.0f;
        gameExit_canvas.SetActive(true);
    }

    public void NoFunction()
    {
        audioComponent.normalButtonSound();
        Time.timeScale = 1.0f;
        gameExit_canvas.SetActive(false);
    }

    public void YesFunction()
    {
        audioComponent.normalButtonSound();
        Time.timeScale = 1.0f;
        Application.Quit();
    }
}
