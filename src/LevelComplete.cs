/*
 * Runs the end-of-level sequence. LoadLevelComplete stops the player and input, and 1.2 seconds
 * later ActivateCompletePanel counts the completion, shows an ad, saves stars and progress through
 * UnlockNextLevel, opens the complete panel and starts the first star. Update then flies the stars
 * one after another toward their placements. It moves on to the next star only while
 * collectedStars is high enough, and freezes time once the third star lands.
 */
#region

using Dallatia;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

#endregion

public class LevelComplete : MonoBehaviour {
    /// <summary>
    /// Stars earned in the current level; static, so it is shared across components, and Awake sets
    /// it to 0 on each scene load.
    /// </summary>
    public static int collectedStars;
    /// <summary>
    /// Static, so it keeps counting across scene loads until ActivateCompletePanel resets it on
    /// every second completion.
    /// </summary>
    public static int timesCompleted = 0;

    private AdmobReward rewardComponent;
    private Audio audioComponent;
    private PropulsionPad playerComponent;
    private LevelTimer timerComponent;

    /// <summary>
    /// Copies of the stored per-world progress, read again from PlayerPrefs at the start of each
    /// UnlockNextLevel call; a missing key reads as 0.
    /// </summary>
    private int World_1LevelStatus, World_2LevelStatus, World_3LevelStatus, World_4LevelStatus;

    /// <summary>
    /// move gates all star animation, move0 to move2 mark the one star now travelling, and
    /// isExecuted stops UnlockNextLevel from adding stars twice in one scene.
    /// </summary>
    private bool move, move0, move1, move2, isExecuted;

    public GameObject ControlPanel;
    public GameObject PausePanel, GameroverPanel, CompeletePanel;

    [Space(3)]
    public Image star0;

    public Image star1, star2;

    [Space(3)]
    public Transform starPlacement0;

    public Transform starPlacement1, starPlacement2;

    [Space(3)]
    public Image gainedStar0;

    public Image gainedStar1, gainedStar2;

    [Space(3)]
    public Sprite starBoundry;

    private void Awake() {
        playerComponent = GameObject.FindGameObjectWithTag("Player").GetComponent<PropulsionPad>();
        timerComponent = GetComponent<LevelTimer>();
        audioComponent = GetComponent<Audio>();
        rewardComponent = GetComponent<AdmobReward>();

        move = false;
        isExecuted = false;
        collectedStars = 0;
    }

    private void Update() {
        // Only one star moves per frame: the first flag set among move0, move1 and move2 wins.
        if (move) {
            if (move0) {
                // Lerp with factor 4 * deltaTime closes a fraction of the remaining gap each
                // frame, about 6.7% at 60 fps, so the star slows as it nears and never lands
                // exactly on the target.
                star0.transform.position = Vector3.Lerp(star0.transform.position, starPlacement0.position, 4 * Time.deltaTime);
            }
            else if (move1) {
                star1.transform.position = Vector3.Lerp(star1.transform.position, starPlacement1.position, 4 * Time.deltaTime);
            }
            else if (move2) {
                star2.transform.position = Vector3.Lerp(star2.transform.position, starPlacement2.position, 4 * Time.deltaTime);
            }

            if (move0) {
                // A star counts as arrived once x is within 1 unit and y within 25 units below the
                // placement, or past them; the x tolerance grows to 2 and 3 for the later stars.
                if (star0.transform.position.x >= starPlacement0.position.x - 1) {
                    if (star0.transform.position.y >= starPlacement0.position.y - 25) {
                        move0 = false;
                        // The second star starts only with at least two collected; with exactly
                        // one, the sequence ends here with move still true but no star flag set.
                        if (collectedStars >= 2) {
                            audioComponent.SecondStarSound();
                            StaticVariables.starTrigger1 = false;
                            gainedStar1.GetComponent<Image>().overrideSprite = starBoundry;
                            move1 = true;
                            star1.gameObject.SetActive(true);
                            star1.GetComponent<Animator>().enabled = true;
                        }
                    }
                }
            }
            else if (move1) {
                if (star1.transform.position.x >= starPlacement1.position.x - 2) {
                    if (star1.transform.position.y >= starPlacement1.position.y - 25) {
                        move1 = false;
                        if (collectedStars >= 3) {
                            audioComponent.ThirdStarSound();
                            StaticVariables.starTrigger2 = false;
                            gainedStar2.GetComponent<Image>().overrideSprite = starBoundry;
                            move2 = true;
                            star2.gameObject.SetActive(true);
                            star2.GetComponent<Animator>().enabled = true;
                        }
                    }
                }
            }
            else if (move2) {
                if (star2.transform.position.x >= starPlacement2.position.x - 3) {
                    if (star2.transform.position.y >= starPlacement2.position.y - 25) {
                        move2 = false;
                        // Freezing scaled time after the last star also halts Invoke-driven ticks
                        // such as LevelTimer's; nothing in this class sets it back.
                        Time.timeScale = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// It pauses the game, halts the player's jump and input and plays the sound, then defers the
    /// panel by 1.2 seconds of scaled time via Invoke, so the panel waits if time is frozen first.
    /// </summary>
    public void LoadLevelComplete() {
        PauseGame.isPaused = true;
        playerComponent.stopJump();
        StaticVariables.canControl = false;
        audioComponent.levelCompleteSound();
        Invoke("ActivateCompletePanel", 1.2f);
    }

    public void ActivateCompletePanel() {
        ControlPanel.transform.GetChild(1).gameObject.SetActive(false);
        // Every second completion in a session resets the counter and prefers a rewarded video if
        // one is loaded, falling back to an interstitial. Other completions show an interstitial.
        // Example: the first makes it 1 and shows an interstitial; the second makes it 2, resets
        // it to 0 and tries the video.
        timesCompleted++;
        MM_Character.completedAnyLevel = true;
        MM_Character.completionForRate++;
        PlayerPrefs.SetInt("LevelsPlayed", PlayerPrefs.GetInt("LevelsPlayed") + 1);
        PlayerPrefs.SetInt("TimesCompleted", MM_Character.completionForRate);
        if (timesCompleted >= 2) {
            timesCompleted = 0;
            if (rewardComponent.isLoaded()) {
                rewardComponent.WatchVideo();
            }
            else {
                AdsManager.Instance.ShowInterstitial();
            }
        }
        else {
            AdsManager.Instance.ShowInterstitial();
        }
        StaticVariables.canControl = false;
        UnlockNextLevel();
        CompeletePanel.SetActive(true);
        PausePanel.SetActive(false);
        GameroverPanel.SetActive(false);
        // Only here does move become true, so a run with zero stars shows the panel with no star
        // animation.
        if (collectedStars >= 1) {
            audioComponent.firstStarSound();
            StaticVariables.starTrigger0 = false;
            gainedStar0.GetComponent<Image>().overrideSprite = starBoundry;
            move0 = move = true;
            star0.gameObject.SetActive(true);
            star0.GetComponent<Animator>().enabled = true;
        }
    }

    public void NextLevel() {
        audioComponent.levelbuttonSound();
        // A next scene exists while the index is at most count minus 2, and the last scene wraps
        // to 0. Example: with 20 scenes, index 18 loads 19 and index 19 loads 0.
        if (SceneManager.GetActiveScene().buildIndex <= SceneManager.sceneCountInBuildSettings - 2) {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        else {
            SceneManager.LoadScene(0);
        }
    }

    /// <summary>
    /// Saves stars and level status for WorldSelection.selectedWorld; level keys use build index
    /// minus 2, so build index 6 is stored as level 4.
    /// </summary>
    public void UnlockNextLevel() {
        World_1LevelStatus = PlayerPrefs.GetInt("World1LevelStatus");
        World_2LevelStatus = PlayerPrefs.GetInt("World2LevelStatus");
        World_3LevelStatus = PlayerPrefs.GetInt("World3LevelStatus");
        World_4LevelStatus = PlayerPrefs.GetInt("World4LevelStatus");
        /***World 1***/
        if (WorldSelection.selectedWorld == 1) {
            if (SceneManager.GetActiveScene().buildIndex > World_1LevelStatus) {
                // Walks from the stored status up to build index 11, but only the pass where i
                // equals the current build index saves anything, so scenes at index 12 or above
                // record nothing here. Example: status 3 and build index 6 check World1LevelStars4
                // at i = 6, then write status 4.
                for (int i = World_1LevelStatus; i < 12; i++) {
                    // Stars and totals update only when this run beats the stored best, so
                    // replaying with the same or fewer stars adds nothing to TotalStars; a better
                    // run adds only its gain, and a level's bird counts on its first stars.
                    if (collectedStars > PlayerPrefs.GetInt("World1LevelStars" + (i - 2))) {
                        // isExecuted lets the totals be added at most once per scene, even if
                        // UnlockNextLevel runs again.
                        if (!isExecuted) {
                            if (SceneManager.GetActiveScene().buildIndex == i) {
                                isExecuted = true;
                                PlayerPrefs.SetInt("TotalStars", PlayerPrefs.GetInt("TotalStars") + collectedStars - PlayerPrefs.GetInt("World1LevelStars" + (i - 2)));
                                if (PlayerPrefs.GetInt("World1LevelStars" + (i - 2)) == 0) {
                                    PlayerPrefs.SetInt("TotalRescuedBirds", PlayerPrefs.GetInt("TotalRescuedBirds") + 1);
                                }
                                PlayerPrefs.SetInt("World1LevelStars" + (i - 2), collectedStars);
                            }
                        }
                    }
                    if (SceneManager.GetActiveScene().buildIndex == i) {
                        // The status is overwritten with this level's number, the build index
                        // minus 2.
                        PlayerPrefs.SetInt("World1LevelStatus", i - 2);
                        break;
                    }
                }
            }
        }
        /***World 2***/
        if (WorldSelection.selectedWorld == 2) {
            if (SceneManager.GetActiveScene().buildIndex > World_2LevelStatus) {
                // i starts at the current build index and the save needs i to equal it, so only
                // the first pass can save and the other eight only read keys.
                for (int i = SceneManager.GetActiveScene().buildIndex; i < SceneManager.GetActiveScene().buildIndex + 9; i++) {
                    if (collectedStars > PlayerPrefs.GetInt("World2LevelStars" + (i - 2))) {
                        if (!isExecuted) {
                            if (SceneManager.GetActiveScene().buildIndex == i) {
                                isExecuted = true;
                                PlayerPrefs.SetInt("TotalStars", PlayerPrefs.GetInt("TotalStars") + collectedStars - PlayerPrefs.GetInt("World2LevelStars" + (i - 2)));
                                if (PlayerPrefs.GetInt("World2LevelStars" + (i - 2)) == 0) {
                                    PlayerPrefs.SetInt("TotalRescuedBirds", PlayerPrefs.GetInt("TotalRescuedBirds") + 1);
                                }
                                PlayerPrefs.SetInt("World2LevelStars" + (i - 2), collectedStars);
                            }
                        }
                    }
                }
            }
            // World 2 status rises by one only while build index minus 12 exceeds it. Example:
            // build index 15 and status 2 give 3 > 2, so status becomes 3.
            if (SceneManager.GetActiveScene().buildIndex - 12 > World_2LevelStatus) {
                PlayerPrefs.SetInt("World2LevelStatus", PlayerPrefs.GetInt("World2LevelStatus") + 1);
            }
        }
        /***World 3***/
        if (WorldSelection.selectedWorld == 3) {
            if (SceneManager.GetActiveScene().buildIndex > World_3LevelStatus) {
                // Works like World 1, but the loop stops below 10, so only build indices from the
                // stored status up to 9 can save stars and status; World 4 uses the same bound.
                for (int i = World_3LevelStatus; i < 10; i++) {
                    if (collectedStars > PlayerPrefs.GetInt("World3LevelStars" + (i - 2))) {
                        if (!isExecuted) {
                            if (SceneManager.GetActiveScene().buildIndex == i) {
                                isExecuted = true;
                                PlayerPrefs.SetInt("TotalStars", PlayerPrefs.GetInt("TotalStars") + collectedStars - PlayerPrefs.GetInt("World3LevelStars" + (i - 2)));
                                if (PlayerPrefs.GetInt("World3LevelStars" + (i - 2)) == 0) {
                                    PlayerPrefs.SetInt("TotalRescuedBirds", PlayerPrefs.GetInt("TotalRescuedBirds") + 1);
                                }
                                PlayerPrefs.SetInt("World3LevelStars" + (i - 2), collectedStars);
                            }
                        }
                    }
                    if (SceneManager.GetActiveScene().buildIndex == i) {
                        PlayerPrefs.SetInt("World3LevelStatus", i - 2);
                        break;
                    }
                }
            }
        }
        /***World 4***/
        if (WorldSelection.selectedWorld == 4) {
            if (SceneManager.GetActiveScene().buildIndex > World_4LevelStatus) {
                for (int i = World_4LevelStatus; i < 10; i++) {
                    if (collectedStars > PlayerPrefs.GetInt("World4LevelStars" + (i - 2))) {
                        if (!isExecuted) {
                            if (SceneManager.GetActiveScene().buildIndex == i) {
                                isExecuted = true;
                                PlayerPrefs.SetInt("TotalStars", PlayerPrefs.GetInt("TotalStars") + collectedStars - PlayerPrefs.GetInt("World4LevelStars" + (i - 2)));
                                if (PlayerPrefs.GetInt("World4LevelStars" + (i - 2)) == 0) {
                                    PlayerPrefs.SetInt("TotalRescuedBirds", PlayerPrefs.GetInt("TotalRescuedBirds") + 1);
                                }
                                PlayerPrefs.SetInt("World4LevelStars" + (i - 2), collectedStars);
                            }
                        }
                    }
                    if (SceneManager.GetActiveScene().buildIndex == i) {
                        PlayerPrefs.SetInt("World4LevelStatus", i - 2);
                        break;
                    }
                }
            }
        }
    }
}
