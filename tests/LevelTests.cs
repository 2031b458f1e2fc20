/*
 * Drives level scenes through the host's player loop. Each test loads a build index, steps frames
 * or runs seconds, feeds mouse presses and contact messages, then asserts on scene objects, panel
 * visibility, saved PlayerPrefs, played clips and the ads AdNetwork records. Game state held in
 * statics, such as StaticVariables, LevelComplete.collectedStars, Cage.isKeyCollected and
 * AdNetwork.fill, is set straight from the test around a load. Delays are pinned by pairs of runs
 * that stop just short of and just past the expected moment.
 */
using System.Linq;
using Dallatia;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>A level (build index 3 and up).</summary>
public class LevelTests : SceneTest
{
    /// <summary>
    /// These ad unit names are compared against AdNetwork.shown, which the asserts read as the
    /// ordered list of ads shown so far.
    /// </summary>
    const string Interstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    const string Video = "YOUR_REWARDED_AD_UNIT_ID";

    /// <summary>
    /// The player is looked up on every use, so after a restart it gives the new scene's player;
    /// the restart test relies on this to tell the two apart.
    /// </summary>
    static GameObject Player => Find("Player");
    static PropulsionPad Pad => Player.GetComponent<PropulsionPad>();

    static void LoadLevel(int buildIndex = 3)
    {
        // One frame is stepped after the load, so each test begins from a scene that has already
        // run a frame.
        Load(buildIndex);
        Host.Step();
    }

    /// <summary>A trigger contact, as the physics engine reports it to both sides.</summary>
    static void Contact(GameObject player, GameObject other)
    {
        Touch(other, "OnTriggerEnter2D", player);
        Touch(player, "OnTriggerEnter2D", other);
    }

    /// <summary>
    /// Only the player receives the message. The Collision2D wraps the hazard's own collider, so
    /// the player's handler sees the hazard as collision.gameObject.
    /// </summary>
    static void Hit(string hazard) => Player.SendMessage("OnCollisionEnter2D", new Collision2D(Find(hazard).GetComponent<Collider2D>()));

    [Fact]
    public void Jump_ShowsTheForceBar_DrawsTheArc_AndLaunchesOnRelease()
    {
        LoadLevel();
        Vector3 target = new Vector3(4, 2, 0);
        Host.SetMouse(Camera.main.WorldToScreenPoint(target));
        Host.PressMouse();
        Host.Step();
        Assert.True(Shown("ForceSlider"));
        // Half a second of charging gives a fill between 0.2 and 0.3, and the arc gets 90 points
        // per unit of fill. At 0.25 that is (int)22.5 = 22 points.
        Host.Run(0.5f);
        float fill = Find("ForceSlider").transform.localScale.x;
        Assert.True(fill > 0.2f && fill < 0.3f);
        Assert.Equal((int)(90 * fill), Player.GetComponent<LineRenderer>().positionCount);

        Host.ReleaseMouse();
        Host.Step();
        // The target is taken from world to screen and back, so the expected value matches a
        // destination read back from the mouse position.
        Vector3 dest = Camera.main.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(target));
        // The expected launch velocity is the arc from the player's collider centre to that point
        // within reachTime, scaled by the charge fill, and it is compared to four decimal places.
        Vector2 expected = TrajectoryMath.CalculateVelocity(Player.GetComponent<Collider2D>().bounds.center, dest, Pad.reachTime) * fill;
        Vector2 velocity = Player.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(expected.x, velocity.x, 4);
        Assert.Equal(expected.y, velocity.y, 4);
        Assert.Contains("jumpClip", Played());
        Assert.False(Shown("ForceSlider"));
        // Release empties the slider as well as hiding it.
        Assert.Equal(0, Find("ForceSlider").transform.localScale.x);

        // In the air a press does nothing.
        Player.transform.position = new Vector3(0, 3, 0);
        Host.PressMouse();
        Host.Step();
        Assert.False(Shown("ForceSlider"));
    }

    [Fact]
    public void Jump_WithThePredictionLineOff_DrawsNoArc()
    {
        // This is set before the load. With the line off, charging still shows the slider, but the
        // LineRenderer keeps zero points.
        StaticVariables.predictLineStatus = false;
        LoadLevel();
        Host.PressMouse();
        Host.Run(0.5f);
        Assert.True(Shown("ForceSlider"));
        Assert.Equal(0, Player.GetComponent<LineRenderer>().positionCount);
    }

    [Fact]
    public void Grounding_NeedsAFootRayOnTheGroundLayer_WithinItsLength()
    {
        LoadLevel();
        // Probes one spot: it places the player, presses for one frame and reads whether the
        // slider showed. It then stops the jump, gives control back and releases, so the next
        // probe starts from rest.
        bool CanCharge(float x, float y)
        {
            Player.transform.position = new Vector3(x, y, 0);
            Host.PressMouse();
            Host.Step();
            bool shown = Shown("ForceSlider");
            Pad.stopJump();
            StaticVariables.canControl = true;
            Host.ReleaseMouse();
            Host.Step();
            return shown;
        }
        Assert.True(CanCharge(-9.9f, 0));       // the right foot alone is over the ground's edge
        Assert.False(CanCharge(-11f, 0));       // neither foot is
        Assert.False(CanCharge(0, 0.15f));      // the rays end above the ground
        Find("Ground").layer = 0;
        Assert.False(CanCharge(0, 0));          // not on the grounded layer
    }

    [Fact]
    public void Hazards_CostALife_ThenTheLifeOverPanel_AndRespawnAtTheStartOrCheckpoint()
    {
        LoadLevel();
        Hit("Hurdle");
        // Three lives become two, and the DeathKisser count goes up by one per hazard death,
        // reaching 2 after the acid.
        Assert.Equal(2, Pad.life);
        Assert.Equal(1, PlayerPrefs.GetInt("DeathKisser"));
        Assert.False(Player.activeSelf);
        Assert.Contains(Host.Objects, g => g.name == "deathEffect(Clone)");
        Assert.Contains("knobDeathClip", Played());
        Assert.False(Shown("PauseButton"));
        // The life-over panel comes between 1.45 and 1.55 seconds after the hit, and time then
        // stands still.
        Host.Run(1.45f);
        Assert.False(Shown("LifeOverPanel"));
        Host.Run(0.1f);
        Assert.True(Shown("LifeOverPanel"));
        Assert.Equal(0, Time.timeScale);

        // With no checkpoint, respawning puts the player at the origin and undoes the stop:
        // control returns, the panel is hidden and timeScale is 1.
        Pad.RespawnPlayer();
        Assert.True(Player.activeSelf && StaticVariables.canControl);
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.False(Shown("LifeOverPanel"));
        Assert.Equal(1, Time.timeScale);

        // Touching the checkpoint raises its flag, and the next respawn uses (20, 0.5, 0) instead
        // of the origin.
        Contact(Player, Find("CheckpointTrigger"));
        Assert.True(Shown("CheckpointFlag"));
        Hit("Acid");
        Assert.Equal(1, Pad.life);
        Assert.Equal(2, PlayerPrefs.GetInt("DeathKisser"));
        Assert.Contains(Host.Objects, g => g.name == "drownEffect(Clone)");
        Host.Run(1.6f);
        Pad.RespawnPlayer();
        Assert.Equal(new Vector3(20, 0.5f, 0), Player.transform.position);

        // The third hit leaves no lives. An interstitial is shown at once, and the game-over panel
        // follows within 1.25 seconds with the control and life-over panels hidden.
        Hit("Hurdle");
        Assert.Equal(0, Pad.life);
        Assert.Equal(new[] { Interstitial }, AdNetwork.shown);
        Assert.Contains("gameoverClip", Played());
        Host.Run(1.25f);
        Assert.True(Shown("GameoverPanel"));
        Assert.False(Shown("ControlPanel") || Shown("LifeOverPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ExplosiveCrate_Explodes_LeavesItsCollider_AndIsGone()
    {
        LoadLevel();
        Contact(Player, Find("ExplosiveCrate"));
        // Destroy waits for the end of the frame, so the crate is gone only after a step.
        Host.Step();
        Assert.DoesNotContain(Host.Objects, g => g.name == "ExplosiveCrate");
        Assert.Contains(Host.Objects, g => g.name == "explosionParticle(Clone)");
        GameObject blast = Find("ExplosionCollider(Clone)");
        Assert.Equal(new Vector3(22, 0, 0), blast.transform.position);

        // The blast's collider touching the player costs one life, taking it from 3 to 2.
        Touch(Player, "OnTriggerEnter2D", blast);
        Assert.Equal(2, Pad.life);
        Assert.Contains("explosionClip", Played());
    }

    [Fact]
    public void RewardedLife_PlaysTheVideo_ThenGivesALifeAndRespawns()
    {
        LoadLevel();
        Gameover gameover = Find<Gameover>();
        // With one life left, this hit is the game over.
        Pad.life = 1;
        Hit("Hurdle");
        Host.Run(1.3f);
        Assert.True(Shown("GameoverPanel"));

        // The lost hearts are hidden, as their animations leave them.
        foreach (string heart in new[] { "Life1", "Life2", "Life3" })
            Find(heart).SetActive(false);
        // The game-over panel's video button.
        gameover.RewardLife();
        // The respawn follows the video. One step later the watched flag is cleared, the player is
        // back at the origin with two lives, and Life3 stays hidden.
        Pad.RespawnPlayer();
        Assert.Contains(Video, AdNetwork.shown);
        Host.Step();
        Assert.False(AdmobReward.isWatched);
        Assert.Equal(2, Pad.life);
        Assert.True(Player.activeSelf && Shown("Life1") && Shown("Life2"));
        Assert.False(Shown("Life3"));
        Assert.False(Shown("GameoverPanel"));
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.True(Find<AdmobReward>().isLoaded());

        // The second game over plays the loaded video in place of the interstitial.
        Pad.life = 1;
        Hit("Hurdle");
        // The list reads: the first game over's interstitial, the rewarded video, then the
        // reloaded video for this game over.
        Assert.Equal(new[] { Interstitial, Video, Video }, AdNetwork.shown);
    }

    [Fact]
    public void RewardedLife_WithNoVideoLoaded_LeavesTheGameOverPanel()
    {
        // With no fill nothing loads. The reward flag stays false, the later respawn, check and
        // watch calls change nothing, and not even an interstitial is recorded.
        AdNetwork.fill = false;
        LoadLevel();
        Pad.life = 1;
        Hit("Hurdle");
        Host.Run(1.3f);
        Find<Gameover>().RewardLife();
        Assert.False(Gameover.rewardedRespawn);
        Pad.RespawnPlayer();
        Find<RewardSystem>().checkAdStatus();
        Find<AdmobReward>().WatchVideo();
        Assert.False(AdmobReward.isWatched);
        Assert.True(Shown("GameoverPanel"));
        Assert.False(Player.activeSelf);
        Assert.Empty(AdNetwork.shown);
    }

    [Fact]
    public void Pickups_CoinKeyAndStars()
    {
        LoadLevel();
        Contact(Player, Find("Coin"));
        Host.Step();
        Assert.DoesNotContain(Host.Objects, g => g.name == "Coin");
        Assert.Contains(Host.Objects, g => g.name == "coinEffect(Clone)");

        GameObject key = Find("Key");
        Contact(Player, key);
        Assert.True(Cage.isKeyCollected);
        Assert.Contains(Host.Objects, g => g.name == "keyEffect(Clone)");
        Transform keyImage = Find("KeyImage").transform;
        // The key image flies toward its slot and covers more than half the gap within a second.
        // The key object is switched off between 1 and 1.75 seconds.
        float gap = (keyImage.position - Find("KeySlot").transform.position).magnitude;
        Host.Run(1);
        Assert.True((keyImage.position - Find("KeySlot").transform.position).magnitude < gap / 2);
        Assert.True(key.activeSelf);
        Host.Run(0.75f);
        Assert.False(key.activeSelf);

        // Star2 is touched first, yet the images fill from StarImage0, so they follow the order of
        // collection, not the star number.
        Contact(Player, Find("Star2"));
        Contact(Player, Find("Star1"));
        Assert.Equal(2, LevelComplete.collectedStars);
        Assert.True(Shown("StarImage0") && Shown("StarImage1"));
        Assert.False(Shown("StarImage2"));
        Transform flying = Find("StarImage0").transform;
        float start = (flying.position - Find("StarSlot0").transform.position).magnitude;
        Host.Run(0.5f);
        Assert.True((flying.position - Find("StarSlot0").transform.position).magnitude < start);

        // The flying image reaching its slot is a trigger on the slot. After a frame the image is
        // hidden and the slot shows the finalStar sprite, while slot 1 keeps no override.
        Touch(Find("StarSlot0"), "OnTriggerEnter2D", Find("StarImage0"));
        Host.Step();
        Assert.False(Shown("StarImage0"));
        Assert.Equal("finalStar", Find("StarSlot0").GetComponent<Image>().overrideSprite.name);
        Assert.Null(Find("StarSlot1").GetComponent<Image>().overrideSprite);
        Assert.Contains("firstStarClip", Played());
    }

    [Fact]
    public void Cage_CallsOut_AndOpensForThePlayerStayingWithTheKey_ThenTheLevelCompletes()
    {
        LoadLevel();
        // After three seconds the caged bird calls out with a dialogue, a sound and some text.
        Host.Run(3);
        Assert.True(Shown("CageDialogue"));
        Assert.Contains("birdClip", Played());
        Assert.NotEqual(string.Empty, Find("CageText").GetComponent<Text>().text);

        GameObject cage = Find("Cage");
        // Each call is one OnTriggerStay2D message, and no frames pass between them.
        void Stay(int steps)
        {
            for (int i = 0; i < steps; i++)
                Touch(cage, "OnTriggerStay2D", Player);
        }
        // Without the key, 200 stays leave the cage shut.
        Stay(200);
        Host.Run(1);
        Assert.False(cage.transform.GetChild(0).GetComponent<Animator>().enabled);

        Cage.isKeyCollected = true;
        // With the key, 100 stays, an exit and 100 more still leave the cage shut; the 51 stays
        // after those open it.
        Stay(100);
        Touch(cage, "OnTriggerExit2D", Player);
        Stay(100);
        Host.Run(1);
        Assert.False(cage.transform.GetChild(0).GetComponent<Animator>().enabled);

        Stay(51);
        // Control is taken at once. The first child's animator starts within 0.65 seconds, and the
        // third and fourth children's within 0.4 seconds more.
        Assert.False(StaticVariables.canControl);
        Host.Run(0.65f);
        Assert.True(cage.transform.GetChild(0).GetComponent<Animator>().enabled);
        Host.Run(0.4f);
        Assert.True(cage.transform.GetChild(2).GetComponent<Animator>().enabled && cage.transform.GetChild(3).GetComponent<Animator>().enabled);
        Assert.Contains("whipeUpClip", Played());
        Text bird = Find("CageText").GetComponent<Text>();
        string finish = cage.GetComponent<Cage>().finishDialogue;
        // Steps 50 ms frames until the bird's text equals finishDialogue, failing if that takes 15
        // seconds.
        for (float t = 0; bird.text != finish; t += 0.05f)
        {
            Assert.True(t < 15);
            Host.Step(0.05f);
        }
        Assert.False(Shown("CompletePanel"));
        // The complete panel follows about 3.2 seconds later, and the pause button is hidden.
        Host.Run(3.2f);
        Assert.True(Shown("CompletePanel"));
        Assert.False(Shown("PauseButton"));
    }

    [Fact]
    public void LevelComplete_SavesTheWorldsProgress_FliesTheStarsIn_AndGoesOn()
    {
        // Build index 5 in world 1 is saved as level 3 (the index less two) under
        // World1LevelStars3. The total grows from 10 by 2 stars to 12.
        WorldSelection.selectedWorld = 1;
        PlayerPrefs.SetInt("TotalStars", 10);
        LoadLevel(5);
        Contact(Player, Find("Star1"));
        Contact(Player, Find("Star2"));
        LevelComplete complete = Find<LevelComplete>();
        complete.LoadLevelComplete();
        Assert.False(StaticVariables.canControl);
        // The panel comes between 1.15 and 1.25 seconds after completion.
        Host.Run(1.15f);
        Assert.False(Shown("CompletePanel"));
        Host.Run(0.1f);
        Assert.True(Shown("CompletePanel"));
        Assert.Equal(2, PlayerPrefs.GetInt("World1LevelStars3"));
        Assert.Equal(12, PlayerPrefs.GetInt("TotalStars"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalRescuedBirds"));
        Assert.Equal(3, PlayerPrefs.GetInt("World1LevelStatus"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsPlayed"));
        Assert.Equal(1, PlayerPrefs.GetInt("TimesCompleted"));
        Assert.Equal(new[] { Interstitial }, AdNetwork.shown);
        // Stars fly in one at a time: the second appears within three more seconds, and the third,
        // never collected, does not.
        Assert.True(Shown("CompleteStar0"));
        Assert.False(Shown("CompleteStar1"));
        Host.Run(3);
        Assert.True(Shown("CompleteStar1"));
        Assert.False(Shown("CompleteStar2"));

        // A replay with fewer stars adds nothing; the second completion plays a video.
        LoadLevel(5);
        // One star after a best of two leaves both the total and the stored best unchanged, while
        // LevelsPlayed still rises.
        Contact(Player, Find("Star1"));
        Find<LevelComplete>().LoadLevelComplete();
        Host.Run(1.3f);
        Assert.Equal(12, PlayerPrefs.GetInt("TotalStars"));
        Assert.Equal(2, PlayerPrefs.GetInt("World1LevelStars3"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsPlayed"));
        Assert.Equal(new[] { Interstitial, Video }, AdNetwork.shown);

        // A replay with more stars adds only the gain, and the bird is not counted again.
        LoadLevel(5);
        // Three stars after a best of two add 3 - 2 = 1 to the total, taking it from 12 to 13.
        foreach (string star in new[] { "Star1", "Star2", "Star3" })
            Contact(Player, Find(star));
        Find<LevelComplete>().LoadLevelComplete();
        Host.Run(1.3f);
        Assert.Equal(3, PlayerPrefs.GetInt("World1LevelStars3"));
        Assert.Equal(13, PlayerPrefs.GetInt("TotalStars"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalRescuedBirds"));

        // NextLevel goes from build index 5 to 6, and from the last scene it wraps to 0.
        Find<LevelComplete>().NextLevel();
        Host.Step();
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
        LoadLevel(Scenes.SceneCount - 1);
        Find<LevelComplete>().NextLevel();
        Host.Step();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void UnlockNextLevel_FollowsEachWorldsOwnRule()
    {
        // In world 2, build index 14 stores its stars under level 12, yet the saved status is 1.
        WorldSelection.selectedWorld = 2;
        LoadLevel(14);
        LevelComplete.collectedStars = 3;
        Find<LevelComplete>().UnlockNextLevel();
        Assert.Equal(3, PlayerPrefs.GetInt("World2LevelStars12"));
        Assert.Equal(1, PlayerPrefs.GetInt("World2LevelStatus"));

        // Worlds 3 and 4 save only levels below build index 10.
        WorldSelection.selectedWorld = 3;
        LoadLevel(12);
        LevelComplete.collectedStars = 3;
        Find<LevelComplete>().UnlockNextLevel();
        // Build index 12 in world 3 saves no status, though its 3 stars still count toward
        // TotalStars.
        Assert.Equal(0, PlayerPrefs.GetInt("World3LevelStatus"));
        Assert.Equal(3, PlayerPrefs.GetInt("TotalStars"));
        LoadLevel(7);
        LevelComplete.collectedStars = 1;
        Find<LevelComplete>().UnlockNextLevel();
        // Build index 7 saves status 5 and stores its star under level 5.
        Assert.Equal(5, PlayerPrefs.GetInt("World3LevelStatus"));
        Assert.Equal(1, PlayerPrefs.GetInt("World3LevelStars5"));
    }

    [Fact]
    public void Pause_StopsTime_ResumeGivesControlBack_RestartAndMainmenu()
    {
        LoadLevel();
        PauseGame pause = Find<PauseGame>();
        pause.Pause();
        Assert.True(Shown("PausePanel"));
        Assert.False(Shown("ControlPanel"));
        Assert.Equal(0, Time.timeScale);
        // Control is cleared by hand so the check shows Resume restoring it between 0.25 and 0.35
        // seconds later.
        StaticVariables.canControl = false;
        pause.Resume();
        Assert.True(Shown("ControlPanel"));
        Assert.Equal(1, Time.timeScale);
        Host.Run(0.25f);
        Assert.False(StaticVariables.canControl);
        Host.Run(0.1f);
        Assert.True(StaticVariables.canControl);

        pause.Pause();
        pause.Resume();
        Assert.Empty(AdNetwork.shown);
        // The third pause is the first to show an interstitial.
        pause.Pause();
        Assert.Equal(new[] { Interstitial }, AdNetwork.shown);

        Contact(Player, Find("Star1"));
        GameObject before = Player;
        // Restart clears the collected stars at once and reloads the scene within 0.35 seconds,
        // with a new Player object.
        pause.Restart();
        Assert.Equal(0, LevelComplete.collectedStars);
        Host.Run(0.35f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.NotSame(before, Player);

        Find<PauseGame>().Mainmenu();
        Host.Step();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LevelTimer_TicksEvery2_5Seconds_AndStandsStillWhileTimeIsStopped()
    {
        LoadLevel();
        Text timer = Find("TimerText").GetComponent<Text>();
        // The timer starts at 0:01 and ticks once at 2.5 seconds: it still reads 0:01 at 2.45 and
        // reads 0:02 at 2.55.
        Assert.Equal("0:01", timer.text);
        Host.Run(2.45f);
        Assert.Equal("0:01", timer.text);
        Host.Run(0.1f);
        Assert.Equal("0:02", timer.text);
        // With timeScale at 0, five seconds pass without a tick, so the timer runs on scaled time.
        Time.timeScale = 0;
        Host.Run(5);
        Assert.Equal("0:02", timer.text);
    }
}
