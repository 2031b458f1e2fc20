/*
 * Connects the game to Google Play Games services. A single persistent object turns on the
 * platform with saved games enabled and signs the player in. It then sends progress kept in
 * PlayerPrefs as a leaderboard score and as achievement updates. Start runs InitializeGPGS and
 * then SignIn, and the sign-in callback turns the stored counters into reports. Each report method
 * checks Social.localUser.authenticated first and does nothing when signed out, so nothing is
 * queued. A static list of completed achievement ids is filled asynchronously by LoadCompleted and
 * read by HasAchievement.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class GooglePlayGameServiceScript : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to reach Start; any later copy sees it and destroys itself.
    /// </summary>
    public static GooglePlayGameServiceScript Instance = null;

    private static int incrementor;

    public Text scoresText;

    /// <summary>
    /// Replaced by each LoadCompleted call and filled when its callback arrives; HasAchievement
    /// reads it.
    /// </summary>
    static List<string> completed;

    void Start() {
        // Unity converts a destroyed object to false, so only a live instance counts. A duplicate,
        // for example from a reloaded scene, is removed and returns before it can call
        // InitializeGPGS again.
        if (Instance) {
            DestroyImmediate(gameObject);
            return;
        } else {
            // Keeps the screen from sleeping for the whole session. It is set once, by the
            // instance that survives.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }

        InitializeGPGS();
    }

    void InitializeGPGS() {
        // Initialize and activate the platform
        PlayGamesClientConfiguration config =
            new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        // The configuration must be installed before Activate. Activate makes PlayGamesPlatform
        // the Social.Active implementation, and that is why the Social calls and the casts in
        // SignIn and SignOut reach Google Play Games.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        SignIn();
    }

    public void SignIn() {
        // Authenticate returns at once, so all reporting lives in the callback and runs only once
        // the sign-in result is known.
        Social.localUser.Authenticate((bool success) => {
            if (success) {
                Debug.Log("Login Sucess " + ((PlayGamesLocalUser)Social.localUser).userName);
                scoresText.text = "sucksex";
                // The stored flags read as 1 for done. A missing key reads as 0 and counts as not
                // done.
                if (PlayerPrefs.GetInt("TutorialCompleted") == 1)
                    NewRecruit_Achievement();
                SubmitToLeaderboard(PlayerPrefs.GetInt("DeathKisser"));
                // Every tier receives as its step count what the stored total gained since the
                // last sign-in. For example, 7 rescued birds, 4 of them reported before, sends 3
                // steps to each of the four achievements.
                int newBirds = PlayerPrefs.GetInt("TotalRescuedBirds") - PlayerPrefs.GetInt("ReportedRescuedBirds");
                int newStars = PlayerPrefs.GetInt("TotalStars") - PlayerPrefs.GetInt("ReportedStars");
                // The baselines are saved before the increments are sent, so each gain is sent
                // only once, whatever the increment callbacks later report. On a first sign-in the
                // Reported keys are missing and read as 0, so 7 stored birds send all 7 steps.
                PlayerPrefs.SetInt("ReportedRescuedBirds", PlayerPrefs.GetInt("TotalRescuedBirds"));
                PlayerPrefs.SetInt("ReportedStars", PlayerPrefs.GetInt("TotalStars"));
                FriendInNeed_I_Achievement(newBirds);
                FriendInNeed_II_Achievement(newBirds);
                FriendInNeed_III_Achievement(newBirds);
                FriendInNeed_IV_Achievement(newBirds);
                GATHERER_I_Achievement(newStars);
                GATHERER_II_Achievement(newStars);
                GATHERER_III_Achievement(newStars);
                // Each world flag is checked on its own. A world 3 flag alone still reports tier
                // II even if the world 2 flag is unset.
                if (PlayerPrefs.GetInt("World2Unlocked") == 1)
                    ROADTOGLORY_I_Achievement();
                if (PlayerPrefs.GetInt("World3Unlocked") == 1)
                    ROADTOGLORY_II_Achievement();
                if (PlayerPrefs.GetInt("World4Unlocked") == 1)
                    ROADTOGLORY_III_Achievement();
            }
            else {
                Debug.Log("Login failed ");
                // scoresText must be assigned in the scene, because both outcomes of sign-in write
                // to it.
                scoresText.text = "failed";
            }
        });
    }

    /// <summary>
    /// This cast works only after Activate has made PlayGamesPlatform the active platform.
    /// </summary>
    public void SignOut() {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    public void ShowAchievements() {
        if (Social.localUser.authenticated) {
            Social.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// SignIn passes a stored int here, which widens to long without loss.
    /// </summary>
    public void SubmitToLeaderboard(long score) {
        if (Social.localUser.authenticated) {
            Social.ReportScore(score, "YOUR_LEADERBOARD_DK_ID", (bool success) => {
                if (success) {
                    Debug.Log("Update Score Success");
                }
                else {
                    Debug.Log("Update Score Fail");
                }
            });
        }
    }


    public void GetLeaderBoardID() {
        // Creates a leaderboard handle through the platform and loads its scores. Only the failure
        // branch has an effect, a log line.
        ILeaderboard lb = GooglePlayGames.PlayGamesPlatform.Instance.CreateLeaderboard();
        lb.id = "YOUR_LEADERBOARD_DK_ID";

        lb.LoadScores(ok => {
            if (ok) {
            }
            else {
                Debug.Log("Error retrieving leaderboardi");
            }
        });
    }

    public void ShowLeaderboards() {
        if (Social.localUser.authenticated) {
            Social.ShowLeaderboardUI();
        }
    }

    public void NewRecruit_Achievement() {
        if (Social.localUser.authenticated) {
            // Reports 50 percent progress through the generic Social API, not by steps like the
            // FriendInNeed and GATHERER tiers.
            Social.ReportProgress("YOUR_ACHIEVEMENT_NEW_RECRUIT_ID", 50f, (bool success) => {

                if (success) {
                    Debug.Log("Achievement Unlocked Success");
                }
                else {
                    Debug.Log("Achievement Unlock Fail");
                }
            });
        }
    }



    /// <summary>
    /// Adds step to the incremental achievement. SignIn passes the gain since the last report, so
    /// callers should pass deltas, not running totals.
    /// </summary>
    public void FriendInNeed_I_Achievement(int step) {
        if (Social.localUser.authenticated) {
            PlayGamesPlatform.Instance.IncrementAchievement(
               "YOUR_ACHIEVEMENT_FRIEND_IN_NEED_I_ID", step, (bool success) => {
                   if (success) {
                       Debug.Log("Achievement Incremented Success");
                   }
                   else {
                       Debug.Log("Achievement Unlock Fail");
                   }
               });
        }
    }
    public void FriendInNeed_II_Achievement(int step) {
        if (Social.localUser.authenticated) {
            PlayGamesPlatform.Instance.IncrementAchievement(
               "YOUR_ACHIEVEMENT_FRIEND_IN_NEED_II_ID", step, (bool success) => {
                   if (success) {
                       Debug.Log("Achievement Incremented Success");
                   }
                   else {
                       Debug.Log("Achievement Unlock Fail");
                   }
               });
        }
    }
    public void FriendInNeed_III_Achievement(int step) {
        if (Social.localUser.authenticated) {
            PlayGamesPlatform.Instance.IncrementAchievement(
               "YOUR_ACHIEVEMENT_FRIEND_IN_NEED_III_ID", step, (bool success) => {
                   if (success) {
                       Debug.Log("Achievement Incremented Success");
                   }
                   else {
                       Debug.Log("Achievement Unlock Fail");
                   }
               });
        }
    }
    public void FriendInNeed_IV_Achievement(int step) {
        if (Social.localUser.authenticated) {
            PlayGamesPlatform.Instance.IncrementAchievement(
               "YOUR_ACHIEVEMENT_FRIEND_IN_NEED_IV_ID", step, (bool success) => {
                   if (success) {
                       Debug.Log("Achievement Incremented Success");
                   }
                   else {
                       Debug.Log("Achievement Unlock Fail");
                   }
               });
        }
    }

    /// <summary>
    /// Works the same way as the FriendInNeed tiers, but SignIn feeds it the star delta instead of
    /// the bird delta.
    /// </summary>
    public void GATHERER_I_Achievement(int step) {
        if (Social.localUser.authenticated) {
            PlayGamesPlatform.Instance.IncrementAchievement(
               "YOUR_ACHIEVEMENT_GATHERER_I_ID", step, (bool success) => {
                   if (success) {
                       Debug.Log("Achievement Incremented Success");
                   }
                   else {
                       Debug.Log("Achievement Unlock Fail");
                   }
               });
        }
    }
    public void GATHERER_II_Achievement(int step) {
        if (Social.localUser.authenticated) {
            PlayGamesPlatform.Instance.IncrementAchievement(
               "YOUR_ACHIEVEMENT_GATHERER_II_ID", step, (bool success) => {
                   if (success) {
                       Debug.Log("Achievement Incremented Success");
                   }
                   else {
                       Debug.Log("Achievement Unlock Fail");
                   }
               });
        }
    }
    public void GATHERER_III_Achievement(int step) {
        if (Social.localUser.authenticated) {
            PlayGamesPlatform.Instance.IncrementAchievement(
               "YOUR_ACHIEVEMENT_GATHERER_III_ID", step, (bool success) => {
                   if (success) {
                       Debug.Log("Achievement Incremented Success");
                   }
                   else {
                       Debug.Log("Achievement Unlock Fail");
                   }
               });
        }
    }
    public void ROADTOGLORY_I_Achievement() {
        if (Social.localUser.authenticated) {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ROAD_TO_GLORY_I_ID", 50f, (bool success) => {

                if (success) {
                    Debug.Log("Achievement Unlocked Success");
                }
                else {
                    Debug.Log("Achievement Unlock Fail");
                }
            });
        }
    }
    public void ROADTOGLORY_II_Achievement() {
        if (Social.localUser.authenticated) {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ROAD_TO_GLORY_II_ID", 50f, (bool success) => {

                if (success) {
                    Debug.Log("Achievement Unlocked Success");
                }
                else {
                    Debug.Log("Achievement Unlock Fail");
                }
            });
        }
    }
    public void ROADTOGLORY_III_Achievement() {
        if (Social.localUser.authenticated) {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ROAD_TO_GLORY_III_ID", 50f, (bool success) => {

                if (success) {
                    Debug.Log("Achievement Unlocked Success");
                }
                else {
                    Debug.Log("Achievement Unlock Fail");
                }
            });
        }
    }
    public void ROADTOGLORY_IV_Achievement() {
        if (Social.localUser.authenticated) {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ROAD_TO_GLORY_IV_ID", 50f, (bool success) => {

                if (success) {
                    Debug.Log("Achievement Unlocked Success");
                }
                else {
                    Debug.Log("Achievement Unlock Fail");
                }
            });
        }
    }
    public static void LoadCompleted() {
        // The list is replaced before the sign-in check. When signed out it stays empty, and ids
        // from earlier loads are dropped.
        completed = new List<string>();
        if (!Social.localUser.authenticated) {
            return;
        }
        // Results arrive later. Until this callback runs, the new list is empty, so HasAchievement
        // answers false for every id.
        Social.LoadAchievements((IAchievement[] achievements) => {
            if (achievements.Length > 0) {
                foreach (IAchievement ach in achievements) {
                    if (ach.completed) {
                        completed.Add(ach.id);
                    }
                }
            }
        });
    }


    public void GetScores() {
        // Requests up to 100 public, all-time entries centred on the player. This call makes no
        // sign-in check of its own.
        PlayGamesPlatform.Instance.LoadScores(
            "YOUR_SCORES_LEADERBOARD_ID",
            LeaderboardStart.PlayerCentered,
            100,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.AllTime,
            (LeaderboardScoreData data) => {
                // Overwrites scoresText and then appends to it. For example, with an approximate
                // total of 250 and 100 entries returned, the second line reads "approx:250 have
                // 100".
                scoresText.text = "Leaderboard data valid: " + data.Valid;

                scoresText.text += "\n approx:" + data.ApproximateCount + " have " +
                    data.Scores.Length;
            }
        );
    }

    /// <summary>
    /// Answers false whenever signed out, without looking at the list. Otherwise it checks the id
    /// against the list gathered by the latest LoadCompleted callback that has finished.
    /// </summary>
    public static bool HasAchievement(string achID) {
        if (Social.localUser.authenticated) {
            return completed.Contains(achID);
        }
        return false;
    }
}
