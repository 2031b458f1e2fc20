/*
 * Tests drive the splash scene (build index 0) and the main menu (build index 2) through the
 * SceneTest helpers. Load picks a scene, Host.Step and Host.Run advance simulated time, and Find,
 * Shown, On and Played read back objects, visibility, toggles and played clips. Each test sets
 * PlayerPrefs or StaticVariables before loading, because the menu reads them on load. It then
 * calls the same public methods that buttons and animation events call, and checks panels, saved
 * prefs, sounds and the active scene. Several tests load a scene twice, so the second load sees
 * what the first one saved.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The splash and the main menu (build indices 0 and 2).</summary>
public class MenuTests : SceneTest
{
    /// <summary>
    /// Reads the build index of the active scene, which tests compare with 0, 2 or a level index
    /// after a delayed load.
    /// </summary>
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>Loads the menu as a later visit does: the camera is already down.</summary>
    static void LoadMenuDown()
    {
        // The flag is set before Load so the scene's start-up code sees it; the single Step runs
        // that first frame before a test looks at anything.
        StaticVariables.isCameraReached = true;
        Load(2);
        Host.Step();
    }

    [Fact]
    public void Splash_FadesTheLogo_ThenShowsTheSecondSplash_WhichLoadsTheMenu()
    {
        Load(0);
        Image logo = Find("MadLogo").GetComponent<Image>();
        // At 2.5 s the logo is still mostly opaque; the loop then steps until Canvas1 appears, and
        // by then the logo alpha is below 0.02 and Canvas0 is hidden.
        Host.Run(2.5f);
        Assert.True(logo.color.a > 0.5f);
        while (!Shown("Canvas1"))
            Host.Step();
        Assert.True(logo.color.a < 0.02f);
        Assert.False(Shown("Canvas0"));
        // On the frame Canvas1 shows, the splash scene is still active, and the very next step
        // switches to the menu.
        Assert.Equal(0, Scene);
        Host.Step();
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void Logo_LoadsTheMenuHalfASecondLater_AndPlaysItsEndSoundOnlyWithMusicOn()
    {
        Load(0);
        Find<Logo>().LoadMainmenu();
        // The load is delayed: at 0.45 s the splash is still active and by 0.55 s the menu is,
        // which brackets a half-second wait.
        Host.Run(0.45f);
        Assert.Equal(0, Scene);
        Host.Run(0.1f);
        Assert.Equal(2, Scene);

        // The logo's animation ends with this event once Canvas1 is shown.
        Load(0);
        // Canvas1 is switched on by hand before the end-sound event is called directly.
        Find("Canvas1").SetActive(true);
        Logo logo = Find<Logo>();
        logo.endSplashSound();
        AudioSource source = logo.GetComponent<AudioSource>();
        // The AudioSource's played list records clips by name; with music on, one call adds
        // endHitSplash.
        Assert.Equal(new[] { "endHitSplash" }, source.played.Select(c => c.name));
        StaticVariables.musicStatus = false;
        logo.endSplashSound();
        // With musicStatus off, a second call adds nothing, so the list still holds a single clip.
        Assert.Single(source.played);
    }

    [Fact]
    public void MenuIntro_LowersTheCamera_ThenTheTitle_ThenTheButtons()
    {
        Load(2);
        Host.Step();
        // On the first step the ambient clip plays while the title is still hidden.
        Assert.Contains("mainmenuAmbient", Played());
        Assert.False(Shown("CrazyTitle"));
        Transform cam = Camera.main.transform;
        // Steps until the camera drops below y -0.05; one step later the title halves and the
        // guide character show, but the settings button does not yet.
        while (cam.position.y >= -0.05f)
            Host.Step();
        Host.Step();
        Assert.True(Shown("CrazyTitle") && Shown("JumperTitle") && Shown("MM_Character"));
        Assert.False(Shown("SettingsButton"));
        // After 1.3 s more only settings and credits show; on a first visit the play, tutorial and
        // rate buttons stay hidden.
        Host.Run(1.3f);
        Assert.True(Shown("SettingsButton") && Shown("CreditsButton"));
        Assert.False(Shown("PlayButton") || Shown("TutorialButton") || Shown("RateItButton"));

        // A later load, once the tutorial is done and three levels were played.
        PlayerPrefs.SetInt("TutorialCompleted", 1);
        // With TutorialCompleted 1 and LevelsPlayed 3, the camera starts at y -0.0501, and the
        // GameManager's second AudioSource plays only mainmenuBackground.
        PlayerPrefs.SetInt("LevelsPlayed", 3);
        Load(2);
        Host.Step();
        Assert.Equal(-0.0501f, Camera.main.transform.position.y, 4);
        Assert.Equal(new[] { "mainmenuBackground" }, Find("GameManager").GetComponents<AudioSource>()[1].played.Select(c => c.name));
        // Play and tutorial show by 1.3 s, but the rate button only by 1.9 s.
        Host.Run(1.3f);
        Assert.True(Shown("PlayButton") && Shown("TutorialButton"));
        Assert.False(Shown("RateItButton"));
        Host.Run(0.6f);
        Assert.True(Shown("RateItButton"));
    }

    [Fact]
    public void SettingsAndCredits_RaiseTheCameraToTheirPanel_AndComeBack()
    {
        LoadMenuDown();
        GoToSettings settings = Find<GoToSettings>();
        settings.activateSettingsPanel();
        // Midway at 0.5 s neither panel shows; by 1.2 s the camera is above y 5.5 and the settings
        // panel is up.
        Host.Run(0.5f);
        Assert.False(Shown("SettingsPanel") || Shown("TitlePanel"));
        Host.Run(0.7f);
        Assert.True(Camera.main.transform.position.y > 5.5f);
        Assert.True(Shown("SettingsPanel"));

        // Going back takes under 2 s, restores the title and main menu panels and leaves the
        // settings button's Animator disabled.
        settings.SettingsToMenu();
        Host.Run(2);
        Assert.False(Shown("SettingsPanel"));
        Assert.True(Shown("TitlePanel") && Shown("MainmenuPanel"));
        Assert.False(Find("SettingsButton").GetComponent<Animator>().enabled);

        // Credits is reached from the same GoToSettings object and shows within 1.2 s while the
        // settings panel stays hidden.
        settings.Credits();
        Host.Run(1.2f);
        Assert.True(Shown("CreditsPanel"));
        Assert.False(Shown("SettingsPanel"));
    }

    [Fact]
    public void SettingsSwitches_FlipAndSave_AndANewLoadAppliesThem()
    {
        LoadMenuDown();
        // With no saved values, loading writes 1 for sound, music and prediction line, and at
        // least one GameManager source is playing.
        Assert.Equal(1, PlayerPrefs.GetInt("soundStatus"));
        Assert.Equal(1, PlayerPrefs.GetInt("musicStatus"));
        Assert.Equal(1, PlayerPrefs.GetInt("predictionLineStatus"));
        GoToSettings settings = Find<GoToSettings>();
        AudioSource[] music = Find("GameManager").GetComponents<AudioSource>();
        Assert.Contains(music, s => s.isPlaying);

        // Each call flips its switch, saves 0 and swaps the On and Off toggles; music stops, and
        // normalButtonSound plays no clip while sound is off.
        settings.Sound();
        settings.Music();
        settings.PredictionLine();
        Assert.Equal(0, PlayerPrefs.GetInt("soundStatus"));
        Assert.Equal(0, PlayerPrefs.GetInt("musicStatus"));
        Assert.Equal(0, PlayerPrefs.GetInt("predictionLineStatus"));
        Assert.True(On("SoundOff") && On("MusicOff") && On("PredictionLineOff"));
        Assert.False(On("SoundOn") || On("MusicOn") || On("PredictionLineOn"));
        Assert.DoesNotContain(music, s => s.isPlaying);
        int played = Played().Length;
        Find<Audio>().normalButtonSound();
        Assert.Equal(played, Played().Length);

        // The next launch reads the saved values.
        StaticVariables.soundStatus = StaticVariables.musicStatus = StaticVariables.predictLineStatus = true;
        Load(2);
        Host.Step();
        Assert.False(StaticVariables.soundStatus || StaticVariables.musicStatus || StaticVariables.predictLineStatus);
        Assert.True(On("MusicOff"));
        Assert.DoesNotContain(Find("GameManager").GetComponents<AudioSource>(), s => s.isPlaying);

        settings = Find<GoToSettings>();
        // Music turns music back on and plays source index 1; StopMusic and ReStartMusic stop and
        // start that playback without changing the saved musicStatus of 1.
        settings.Music();
        Assert.True(Find("GameManager").GetComponents<AudioSource>()[1].isPlaying);
        settings.StopMusic();
        Assert.Equal(1, PlayerPrefs.GetInt("musicStatus"));
        Assert.False(Find("GameManager").GetComponents<AudioSource>()[1].isPlaying);
        settings.ReStartMusic();
        Assert.Equal(1, PlayerPrefs.GetInt("musicStatus"));
        Assert.True(On("MusicOn"));
    }

    [Fact]
    public void Worlds_OpenThePanel_SelectAWorldsLevels_AndGoBack()
    {
        LoadMenuDown();
        // The worlds panel opens within 1 s as the camera moves past x -41.
        Find<GoToSettings>().activateWorldsPanel();
        Host.Run(1);
        Assert.True(Camera.main.transform.position.x > -41);
        Assert.True(Shown("WorldsPanel"));

        WorldSelection worlds = Find<WorldSelection>();
        // selectWorld takes a zero-based index, so 1 gives selectedWorld 2. The back button hides
        // at once, WorldSelectPanel shows at 1 s, and World2Levels replaces it by 1.2 s.
        worlds.selectWorld(1);
        Assert.Equal(2, WorldSelection.selectedWorld);
        Assert.False(Shown("WorldBackButton"));
        Host.Run(1);
        Assert.True(Shown("WorldSelectPanel"));
        Host.Run(0.2f);
        Assert.True(Shown("World2Levels"));
        Assert.False(Shown("WorldSelectPanel"));
        // After the selection, World1Card's Animator has moveIt set and World2Card's does not.
        Assert.True(Find("World1Card").GetComponent<Animator>().GetBool("moveIt"));
        Assert.False(Find("World2Card").GetComponent<Animator>().GetBool("moveIt"));

        // Reopening the select panel hides the level list and brings back the back button;
        // resetWorldDefaultAnim clears moveIt on all four cards.
        worlds.ActivateWorldSelectPanel();
        Assert.True(Shown("WorldSelectPanel") && Shown("WorldBackButton"));
        Assert.False(Shown("World2Levels"));
        worlds.resetWorldDefaultAnim();
        Assert.All(Enumerable.Range(1, 4), i => Assert.False(Find("World" + i + "Card").GetComponent<Animator>().GetBool("moveIt")));

        // WorldsToMenu sets selectedWorld to 0 at once; within 2 s the menu panels, PipeHole and
        // TutorialPlayer show again.
        Find<GoToSettings>().WorldsToMenu();
        Assert.Equal(0, WorldSelection.selectedWorld);
        Host.Run(2);
        Assert.False(Shown("WorldsPanel"));
        Assert.True(Shown("TitlePanel") && Shown("MainmenuPanel"));
        Assert.True(Shown("PipeHole") && Shown("TutorialPlayer"));
    }

    [Fact]
    public void WorldUnlocker_ShowsTheStars_AndUnlocksByBands_WithFireworks()
    {
        // With 32 stars the load shows "32" and saves World3Unlocked but not World2Unlocked, yet
        // cards 2 and 3 are both clickable and card 4 is not.
        PlayerPrefs.SetInt("TotalStars", 32);
        LoadMenuDown();
        Assert.Equal("32", Find("StarText").GetComponent<Text>().text);
        Assert.Equal(1, PlayerPrefs.GetInt("World3Unlocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("World2Unlocked"));
        Assert.True(Find("World2Card").GetComponent<Button>().interactable && Find("World3Card").GetComponent<Button>().interactable);
        Assert.False(Find("World4Card").GetComponent<Button>().interactable);
        // After 2.1 s all five fireworks are active; WorldsPanel is switched on before they are
        // checked.
        Host.Run(2.1f);
        Find("WorldsPanel").SetActive(true);
        Assert.All(Enumerable.Range(1, 5), i => Assert.True(Shown("FireWork" + i)));

        // With 0 stars there are no fireworks, the text reads "0", and cards 2, 3 and 4 (Range(2,
        // 3)) stay locked.
        PlayerPrefs.SetInt("TotalStars", 0);
        Load(2);
        Host.Run(2.1f);
        Find("WorldsPanel").SetActive(true);
        Assert.All(Enumerable.Range(1, 5), i => Assert.False(Shown("FireWork" + i)));
        Assert.Equal("0", Find("StarText").GetComponent<Text>().text);
        Assert.All(Enumerable.Range(2, 3), i => Assert.False(Find("World" + i + "Card").GetComponent<Button>().interactable));
    }

    [Fact]
    public void WorldUnlocker_EachBandUnlocksItsOwnWorldAndButtons()
    {
        // Each band saves only its own flag: 15 stars sets World2Unlocked, and 45 sets
        // World4Unlocked while World3Unlocked stays 0, with cards 2 to 4 all clickable.
        PlayerPrefs.SetInt("TotalStars", 15);
        LoadMenuDown();
        Assert.Equal(1, PlayerPrefs.GetInt("World2Unlocked"));
        Assert.True(Find("World2Card").GetComponent<Button>().interactable);

        PlayerPrefs.SetInt("TotalStars", 45);
        Load(2);
        Host.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("World4Unlocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("World3Unlocked"));
        Assert.All(Enumerable.Range(2, 3), i => Assert.True(Find("World" + i + "Card").GetComponent<Button>().interactable));
    }

    [Fact]
    public void LevelButtons_AreEnabledUpToEachWorldsSavedStatus()
    {
        // Buttons are named W{world}Level{level}. Status 3 enables world 1 levels 1 to 3 and
        // leaves 4 to 9 off; status 2 enables world 2 levels 1 and 2; world 3, with nothing saved,
        // has level 1 off.
        PlayerPrefs.SetInt("World1LevelStatus", 3);
        PlayerPrefs.SetInt("World2LevelStatus", 2);
        LoadMenuDown();
        bool Clickable(int world, int level) => Find("W" + world + "Level" + level).GetComponent<Button>().interactable;
        Assert.All(Enumerable.Range(1, 3), l => Assert.True(Clickable(1, l)));
        Assert.All(Enumerable.Range(4, 6), l => Assert.False(Clickable(1, l)));
        Assert.True(Clickable(2, 1) && Clickable(2, 2));
        Assert.False(Clickable(2, 3));
        Assert.False(Clickable(3, 1));
    }

    [Fact]
    public void SelectLevel_LoadsThatBuildIndex_0_7SecondsLater()
    {
        LoadMenuDown();
        // The button clip plays at once, and the given build index loads between 0.65 s and 0.75 s
        // later.
        Find<LevelSelection>().SelectLevel(5);
        Assert.Contains("levelbuttonClip", Played());
        Host.Run(0.65f);
        Assert.Equal(2, Scene);
        Host.Run(0.1f);
        Assert.Equal(5, Scene);
    }

    /// <summary>Runs until the text shows that line, or fails after the given seconds.</summary>
    static void RunUntil(System.Func<bool> done, float seconds)
    {
        // The condition is checked before each 0.05 s step, so t counts simulated time; the assert
        // fails once t reaches the limit while the condition is still false.
        for (float t = 0; !done(); t += 0.05f)
        {
            Assert.True(t < seconds, "timed out");
            Host.Step(0.05f);
        }
    }

    [Fact]
    public void Guide_GreetsAFirstPlayer_AsksAboutTheTutorial_AndAnswersItsButtons()
    {
        // This is a first visit without LoadMenuDown, so the intro runs and the guide character
        // appears within 10 s.
        Load(2);
        Host.Step();
        Assert.False(Shown("MM_Character"));
        RunUntil(() => Shown("MM_Character"), 10);
        MM_Character guide = Find<MM_Character>();
        Text said = Find("GuideText").GetComponent<Text>();
        // The dialogue is still hidden 0.9 s later; the text then types "Hello" and then the full
        // greeting, with no rate or skip buttons shown.
        Host.Run(0.9f);
        Assert.False(Shown("GuideDialogue"));
        RunUntil(() => said.text == "Hello", 2);
        Assert.False(Shown("RateYesButton") || Shown("RateNoButton") || Shown("SkipYesButton"));
        RunUntil(() => said.text == "Hello there !!!", 4);
        // partsDone is saved as 1 after the greeting, the tutorial question follows, and Yes and
        // No appear within a second of it.
        RunUntil(() => PlayerPrefs.GetInt("partsDone") == 1, 2);
        RunUntil(() => said.text == "Do you want to start from tutorial?", 20);
        Assert.False(Shown("YesButton"));
        RunUntil(() => Shown("YesButton") && Shown("NoButton"), 1);

        // skipYes saves TutorialCompleted, shows Play, and hides the Yes button and the tutorial
        // player.
        guide.skipYes();
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialCompleted"));
        Assert.True(Shown("PlayButton"));
        Assert.False(Shown("YesButton") || Find("TutorialPlayer").activeSelf);
    }

    [Fact]
    public void Guide_TakesAnAnswerOnlyOfTheRightLength()
    {
        // Starting at partsDone 2 resumes the guide at the name step. Answer fills the field,
        // calls next and returns the saved step, so an unchanged number means the answer was
        // refused.
        PlayerPrefs.SetInt("partsDone", 2);
        LoadMenuDown();
        MM_Character guide = Find<MM_Character>();
        InputField answer = Find("AnswerField").GetComponent<InputField>();
        int Answer(string text)
        {
            answer.text = text;
            guide.next();
            return PlayerPrefs.GetInt("partsDone");
        }
        Assert.Equal(2, Answer(string.Empty));
        Assert.Equal(2, Answer("ab"));      // step 2 takes a name of 3 letters or more
        Assert.Equal(3, Answer("abc"));
        Assert.Equal(3, Answer("123"));     // step 3 takes exactly 2 digits
        Assert.Equal(4, Answer("12"));
    }

    [Fact]
    public void Guide_AsksForARatingAfterFourCompletions_AndRateItOpensTheStorePage()
    {
        // With the tutorial done, guide step 6, TimesCompleted 4 and a finished level, the guide
        // asks for a rating within 7 s and resets TimesCompleted to 0.
        PlayerPrefs.SetInt("TutorialCompleted", 1);
        PlayerPrefs.SetInt("partsDone", 6);
        PlayerPrefs.SetInt("TimesCompleted", 4);
        MM_Character.completedAnyLevel = true;
        LoadMenuDown();
        Text said = Find("GuideText").GetComponent<Text>();
        RunUntil(() => said.text == "Do you want to Rate it ?", 7);
        Assert.Equal(0, PlayerPrefs.GetInt("TimesCompleted"));
        RunUntil(() => Shown("RateYesButton") && Shown("RateNoButton"), 1);

        // RateIt saves IsRated 1 and opens exactly one URL through the host.
        Find<MM_Character>().RateIt();
        Assert.Equal(1, PlayerPrefs.GetInt("IsRated"));
        Assert.Single(Host.OpenedUrls);
    }

    [Fact]
    public void Tutorial_TeachesStepByStep_WaitingForEachLanding()
    {
        LoadMenuDown();
        Tutorial tutorial = Find<Tutorial>();
        // GoToTutorial moves the camera past x -41; each jump target must project inside the
        // screen width.
        tutorial.GoToTutorial();
        Host.Run(1);
        Assert.True(Camera.main.transform.position.x > -41);
        Assert.True(Shown("TutorialPanel"));
        // Where a tap can aim a jump.
        foreach (string ground in new[] { "TutorialPlayer", "TutorialPlatform1", "TutorialPlatform2", "TutorialPlatform3", "Knobs" })
            Assert.InRange(Camera.main.WorldToScreenPoint(Find(ground).transform.position).x, 0, Screen.width);

        // StartTutorial hides the panel at once; TutorialPart0 shows by 0.55 s, and by 1.75 s the
        // PipeHoleEdge collider is on and isTutorialRunning is 1.
        tutorial.StartTutorial();
        Assert.False(Shown("TutorialPanel"));
        Host.Run(0.55f);
        Assert.True(Shown("TutorialPart0"));
        Host.Run(1.2f);
        Assert.True(Find("PipeHoleEdge").GetComponent<Collider2D>().enabled);
        Assert.Equal(1, T_Character.isTutorialRunning);
        Text hint = Find("TutorialText").GetComponent<Text>();
        RunUntil(() => hint.text == "I'm going to tell you the tutorial", 8);

        // Steps 1 and 2 type on; step 3 waits for a landing on the first platform.
        GameObject player = Find("TutorialPlayer");
        RunUntil(() => T_Character.Tutorial_lineNo == 3, 40);
        Assert.True(StaticVariables.canControl);
        Host.Run(3);
        Assert.Equal(string.Empty, hint.text);
        // The player is placed on the first platform before TriggerA reports the contact.
        player.transform.position = new Vector3(-43, -2.5f, 0);
        Touch(Find("TriggerA"), "OnTriggerEnter2D", player);
        RunUntil(() => hint.text == "Good, now jump on the other platform", 12);

        // A knob sends the player back to the last platform reached.
        player.transform.position = new Vector3(-37, -3, 0);
        // Hitting the knobs hides the sprite; 0.6 s later the player is back at x -43, where
        // TriggerA was reached, and visible again.
        player.SendMessage("OnCollisionEnter2D", new Collision2D(Find("Knobs").GetComponent<Collider2D>()));
        Assert.False(player.GetComponent<SpriteRenderer>().enabled);
        Host.Run(0.6f);
        Assert.Equal(-43, player.transform.position.x, 3);
        Assert.True(player.GetComponent<SpriteRenderer>().enabled);

        RunUntil(() => T_Character.Tutorial_lineNo == 4, 10);
        Touch(Find("TriggerB"), "OnTriggerEnter2D", player);
        RunUntil(() => PlayerPrefs.GetInt("TutorialCompleted") == 1, 2);
        RunUntil(() => T_Character.Tutorial_lineNo == 5, 20);
        Touch(Find("TriggerA"), "OnTriggerEnter2D", player);
        RunUntil(() => Shown("ReturnPanel"), 20);
        Assert.False(StaticVariables.canControl);

        // The confirmation panel pauses time at 0, and resuming restores 1 and hides it.
        tutorial.ShowConfirmationPanel();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("GoBackPanel"));
        tutorial.ResumeTutorialPanel();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("GoBackPanel"));

        // Stopping with 1 opens the worlds panel, hides the return panel and the player, and
        // clears isTutorialRunning.
        tutorial.StopTutotialCharacter(1);
        Assert.True(Shown("WorldsPanel"));
        Assert.False(Shown("ReturnPanel") || Shown("TutorialPlayer"));
        Assert.Equal(0, T_Character.isTutorialRunning);

        // Leaving just after the collider step stops the teaching too.
        LoadMenuDown();
        tutorial = Find<Tutorial>();
        tutorial.GoToTutorial();
        Host.Run(1);
        tutorial.StartTutorial();
        Host.Run(1.1f);
        // GoToMainmenu is called 1.1 s after the start; within 1 s the running flag is 0 and the
        // dialogue is hidden.
        tutorial.GoToMainmenu();
        Host.Run(1);
        Assert.Equal(0, T_Character.isTutorialRunning);
        Assert.False(Shown("TutorialDialogue"));
    }

    [Fact]
    public void Exit_EscapeStopsTimeAndAsks_NoResumes_YesQuits()
    {
        LoadMenuDown();
        // The Escape key-up is read on the next step, which pauses time and shows ExitCanvas;
        // NoFunction resumes, ExitPanel reopens and YesFunction asks the host to quit.
        Host.KeyUp(KeyCode.Escape);
        Host.Step();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("ExitCanvas"));
        ExitGame exit = Find<ExitGame>();
        exit.NoFunction();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("ExitCanvas"));
        exit.ExitPanel();
        Assert.True(Shown("ExitCanvas"));
        exit.YesFunction();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void PlayGames_SignsIn_PushesTheSavedProgress_AndKeepsOneInstance()
    {
        // Sign-in during the menu load pushes DeathKisser as the leaderboard score, rescued birds
        // as steps on four tiers and stars on three, with no progress for the recruit achievement.
        PlayerPrefs.SetInt("DeathKisser", 7);
        PlayerPrefs.SetInt("TotalRescuedBirds", 4);
        PlayerPrefs.SetInt("TotalStars", 20);
        LoadMenuDown();
        PlayGamesPlatform platform = PlayGamesPlatform.Instance;
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(7, platform.scores["YOUR_LEADERBOARD_DK_ID"]);
        foreach (string tier in new[] { "I", "II", "III", "IV" })
            Assert.Equal(4, platform.steps["YOUR_ACHIEVEMENT_FRIEND_IN_NEED_" + tier + "_ID"]);
        foreach (string tier in new[] { "I", "II", "III" })
            Assert.Equal(20, platform.steps["YOUR_ACHIEVEMENT_GATHERER_" + tier + "_ID"]);
        Assert.False(platform.progress.ContainsKey("YOUR_ACHIEVEMENT_NEW_RECRUIT_ID"));

        // A second load keeps the first instance, and only one object in the scene carries the
        // script.
        GooglePlayGameServiceScript first = GooglePlayGameServiceScript.Instance;
        Load(2);
        Host.Step();
        Assert.Same(first, GooglePlayGameServiceScript.Instance);
        Assert.Single(Host.Objects, g => g.GetComponent<GooglePlayGameServiceScript>() != null);

        // Signing in again sends only what was gained since.
        PlayerPrefs.SetInt("TotalRescuedBirds", 6);
        first.SignIn();
        Assert.Equal(6, platform.steps["YOUR_ACHIEVEMENT_FRIEND_IN_NEED_I_ID"]);
        Assert.Equal(20, platform.steps["YOUR_ACHIEVEMENT_GATHERER_I_ID"]);

        // GetScores writes a fixed summary to scoresText, and ShowAchievements opens the
        // achievements UI once.
        first.GetScores();
        Assert.Equal("Leaderboard data valid: True\n approx:0 have 0", first.scoresText.text);
        first.ShowAchievements();
        Assert.Equal(1, platform.achievementsUIShown);
        first.SignOut();
        // A menu load's copy does not sign in again.
        Load(2);
        Host.Step();
        first.ShowAchievements();
        first.ShowLeaderboards();
        Assert.Equal(1, platform.achievementsUIShown);
        Assert.Equal(0, platform.leaderboardUIShown);
        // After LoadCompleted, HasAchievement reports false for the first gatherer tier.
        GooglePlayGameServiceScript.LoadCompleted();
        Assert.False(GooglePlayGameServiceScript.HasAchievement("YOUR_ACHIEVEMENT_GATHERER_I_ID"));
    }
}
