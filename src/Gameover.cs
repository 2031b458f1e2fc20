/*
 * Drives the end-of-run screens. LoadGameoverPanel and ActivateLifeOverPanel set
 * PauseGame.isPaused, then Invoke a method that shows one panel after a delay, hides the others
 * and sets Time.timeScale to 0. The game-over path also picks which ad to show. RewardLife clears
 * the static rewardedRespawn flag when no rewarded video is loaded, and Start records the wooden
 * knobs' position so it can be restored when lives run out.
 */
using Dallatia;
using UnityEngine;
using UnityEngine.UI;

public class Gameover : MonoBehaviour
{
    /// <summary>
    /// Static, so the count is shared by every instance of this component; every second game over
    /// resets it to 0.
    /// </summary>
    private static int timesOfGameOver=0;

    private PropulsionPad playerComponent;
    private AdmobReward rewardComponent;
    private Cage cageComponent;
    private Audio audioComponent;
    public GameObject ControlPanel;
    public GameObject GameoverPanel;
    public GameObject PausePanel;
    public GameObject LevelCompletePanel;
    public GameObject LifeoverPanel;

    [Space(2)]
    public Transform movingPlatform1;
    public Transform movingWoodenKnobs;
    private Vector3 startPos;
    public static bool rewardedRespawn=true;
    // Use this for initialization

    private void Awake()
    {
        cageComponent= GameObject.FindGameObjectWithTag("Cage").GetComponent<Cage>();
        playerComponent = GameObject.FindGameObjectWithTag("Player").GetComponent<PropulsionPad>();
    }

    void Start()
    {
        rewardComponent= this.GetComponent<AdmobReward>();
        audioComponent= this.GetComponent<Audio>();
        // Set back to true on each Start, so a false written by RewardLife lasts only until the
        // next one.
        rewardedRespawn = true;
                 
        if (movingWoodenKnobs != null)
        {
            startPos = movingWoodenKnobs.position;
        }
    }

    public void LoadGameoverPanel()
    {
        PauseGame.isPaused = true;
        playerComponent.stopJump();

        timesOfGameOver++;
        // Example: the first game over makes the count 1 and shows an interstitial; the second
        // makes it 2, resets it to 0, and plays the rewarded video if one is loaded, else an
        // interstitial.
        if (timesOfGameOver>=2)
        {
            timesOfGameOver = 0;
            if (rewardComponent.isLoaded())
            {
                rewardComponent.WatchVideo();
            }
            else
            {
                AdsManager.Instance.ShowInterstitial();
            }
        }
        else
        {
            AdsManager.Instance.ShowInterstitial();
        }

        audioComponent.gameoverSound();
        // Invoke runs on scaled time, so Time.timeScale is zeroed only inside the delayed method;
        // zeroing it here would keep the delayed call from ever firing.
        Invoke("ActivateGameoverPanel", 1.2f);
    }

    public void ActivateGameoverPanel()
    {
        
        Time.timeScale = 0;
        GameoverPanel.SetActive(true);
        ControlPanel.SetActive(false);
        LevelCompletePanel.SetActive(false);
        PausePanel.SetActive(false);
    }

    public void ActivateLifeOverPanel()
    {
        PauseGame.isPaused = true;        
        Invoke("ShowLifeOverPanel", 1.5f);
    }

    private void ShowLifeOverPanel()
    {
        ResetMovingKnobsPosition();

        playerComponent.stopJump();
        audioComponent.lifeOverSound();
        LifeoverPanel.SetActive(true);
        ControlPanel.SetActive(false);
        LevelCompletePanel.SetActive(false);
        PausePanel.SetActive(false);
        Time.timeScale = 0;
    }


    public void ResetMovingPlatform()
    {
        // Restarts the animation from its start (normalized time 0) before moving the platform to
        // its fixed position.
        movingPlatform1.GetComponent<Animator>().Play("PlatformXAnim", -1, 0);
        movingPlatform1.position=new Vector3(-5.4f,-3.12f,0);       
    }

    public void ResetMovingKnobsPosition()
    {
        if (movingWoodenKnobs != null)
        {
            // startPos is captured in Start only when the knobs are assigned, so with none
            // assigned this does nothing.
            movingWoodenKnobs.position = startPos;
        }
    }

    public void RewardLife()
    {
        if (rewardComponent.isLoaded())
        {
            rewardComponent.WatchVideo();
        }
        else
        {
            rewardedRespawn = false;
        }
    }

    public void showTestReward()
    {
        rewardComponent.WatchVideo();
    }
}
