/*
 * Pauses play by freezing Time.timeScale and swapping the pause and control panels, and shows an
 * interstitial on every third pause. Resume restores the scale and re-enables control 0.3 s later
 * through enableJump. Restart clears the collected stars and star triggers, then reloads the
 * active scene 0.3 s later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseGame : MonoBehaviour {

    private Audio audioComponent;
    public GameObject pausePanel;
    public GameObject controlPanel;
    /// <summary>
    /// Static, so the pause count carries over when the scene reloads.
    /// </summary>
    public static int timesPaused;
    public static bool isPaused;

	// Use this for initialization
	void Start () {
        Time.timeScale = 1;
        isPaused = false;
        audioComponent = GetComponent<Audio>();
	}
	
	public void Pause()
	{
        isPaused = true;
        timesPaused += 1;
        if (timesPaused >= 3)
        {
            AdsManager.Instance.ShowInterstitial();
            timesPaused = 0;
        }
        audioComponent.pauseButtonSound ();  
        pausePanel.SetActive(true);
        controlPanel.SetActive(false);
        Time.timeScale = 0;
	}
	public void Resume()
	{
        isPaused = false;
        controlPanel.SetActive(true);
        Invoke ("enableJump",0.3f);
        pausePanel.SetActive(false);
        audioComponent.nomralhitSound ();
        Time.timeScale = 1;
	}
	public void Mainmenu()
	{
        Time.timeScale = 1;
        audioComponent.nomralhitSound ();
		SceneManager.LoadScene (2);
	}
    public void Restart(){
        audioComponent.nomralhitSound();
        LevelComplete.collectedStars = 0;
        StaticVariables.starTrigger0 = false;
        StaticVariables.starTrigger1 = false;
        StaticVariables.starTrigger2 = false;
        // The time scale goes back to 1 before Invoke, because Invoke's delay runs on scaled time
        // and would not elapse while paused.
        Time.timeScale = 1;
        Invoke ("RestartLevel", 0.3f );
	}

    void RestartLevel ()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
 
    void enableJump (){
        StaticVariables.canControl = true;
    }
}
