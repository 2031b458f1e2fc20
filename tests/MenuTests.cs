using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 to 12: the splash and the main menu (build indices 0 and 2).</summary>
public class MenuTests : SceneTest
{
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>Loads the menu as a later visit does: the camera is already down.</summary>
    static void LoadMenuDown()
    {
        StaticVariables.isCameraReached = true;
        Load(2);
        Host.Step();
    }

    [Fact]
    public void Splash_FadesTheLogo_ThenShowsTheSecondSplash_WhichLoadsTheMenu()
    {
        Load(0);
        Image logo = Find("MadLogo").GetComponent<Image>();
        Host.Run(2.5f);
        Assert.True(logo.color.a > 0.5f);
        while (!Shown("Canvas1"))
            Host.Step();
        Assert.True(logo.color.a < 0.02f);
        Assert.False(Shown("Canvas0"));
        Assert.Equal(0, Scene);
        Host.Step();
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void Logo_LoadsTheMenuHalfASecondLater_AndPlaysItsEndSoundOnlyWithMusicOn()
    {
        Load(0);
        Find<Logo>().LoadMainmenu();
        Host.Run(0.45f);
        Assert.Equal(0, Scene);
        Host.Run(0.1f);
        Assert.Equal(2, Scene);

        // The logo's animation ends with this event once Canvas1 is shown.
        Load(0);
        Find("Canvas1").SetActive(true);
        Logo logo = Find<Logo>();
        logo.endSplashSound();
        AudioSource source = logo.GetComponent<AudioSource>();
        Assert.Equal(new[] { "endHitSplash" }, source.played.Select(c => c.name));
        StaticVariables.musicStatus = false;
        logo.endSplashSound();
        Assert.Single(source.played);
    }

    [Fact]
    public void MenuIntro_LowersTheCamera_ThenTheTitle_ThenTheButtons()
    {
        Load(2);
        Host.Step();
        Assert.Contains("mainmenuAmbient", Played());
        Assert.False(Shown("CrazyTitle"));
        Transform cam = Camera.main.transform;
        while (cam.position.y >= -0.05f)
            Host.Step();
        Host.Step();
        Assert.True(Shown("CrazyTitle") && Shown("JumperTitle") && Shown("MM_Character"));
        Assert.False(Shown("SettingsButton"));
        Host.Run(1.3f);
        Assert.True(Shown("SettingsButton") && Shown("CreditsButton"));
        Assert.False(Shown("PlayButton") || Shown("TutorialButton") || Shown("RateItButton"));

        // A later load, once the tutorial is done and three levels were played.
        PlayerPrefs.SetInt("TutorialCompleted", 1);
        PlayerPrefs.SetInt("LevelsPlayed", 3);
        Load(2);
        Host.Step();
        Assert.Equal(-0.0501f, Camera.main.transform.position.y, 4);
        Assert.Equal(new[] { "mainmenuBackground" }, Find("GameManager").GetComponents<AudioSource>()[1].played.Select(c => c.name));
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
        Host.Run(0.5f);
        Assert.False(Shown("SettingsPanel") || Shown("TitlePanel"));
        Host.Run(0.6f);
        Assert.True(Camera.main.transform.position.y > 5.5f);
        Assert.True(Shown("SettingsPanel"));

        settings.SettingsToMenu();
        Host.Run(2);
        Assert.False(Shown("SettingsPanel"));
        Assert.True(Shown("TitlePanel") && Shown("MainmenuPanel"));
        Assert.False(Find("SettingsButton").GetComponent<Animator>().enabled);

        settings.Credits();
        Host.Run(1.2f);
        Assert.True(Shown("CreditsPanel"));
        Assert.False(Shown("SettingsPanel"));
    }

    [Fact]
    public void SettingsSwitches_FlipAndSave_AndANewLoadAppliesThem()
    {
        LoadMenuDown();
        Assert.Equal(1, PlayerPrefs.GetInt("soundStatus"));
        Assert.Equal(1, PlayerPrefs.GetInt("musicStatus"));
        Assert.Equal(1, PlayerPrefs.GetInt("predictionLineStatus"));
        GoToSettings settings = Find<GoToSettings>();
        AudioSource[] music = Find("GameManager").GetComponents<AudioSource>();
        Assert.Contains(music, s => s.isPlaying);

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
        settings.Music();
        Assert.True(Find("GameManager").GetComponents<AudioSource>()[1].isPlaying);
        settings.StopMusic();
        Assert.Equal(0, PlayerPrefs.GetInt("musicStatus"));
        Assert.False(Find("GameManager").GetComponents<AudioSource>()[1].isPlaying);
        settings.ReStartMusic();
        Assert.Equal(1, PlayerPrefs.GetInt("musicStatus"));
        Assert.True(On("MusicOn"));
    }

    [Fact]
    public void Worlds_OpenThePanel_SelectAWorldsLevels_AndGoBack()
    {
        LoadMenuDown();
        Find<GoToSettings>().activateWorldsPanel();
        Host.Run(1);
        Assert.True(Camera.main.transform.position.x > -41);
        Assert.True(Shown("WorldsPanel"));

        WorldSelection worlds = Find<WorldSelection>();
        worlds.selectWorld(1);
        Assert.Equal(2, WorldSelection.selectedWorld);
        Assert.False(Shown("WorldBackButton"));
        Host.Run(1);
        Assert.True(Shown("WorldSelectPanel"));
        Host.Run(0.2f);
        Assert.True(Shown("World2Levels"));
        Assert.False(Shown("WorldSelectPanel"));
        Assert.True(Find("World1Card").GetComponent<Animator>().GetBool("moveIt"));
        Assert.False(Find("World2Card").GetComponent<Animator>().GetBool("moveIt"));

        worlds.ActivateWorldSelectPanel();
        Assert.True(Shown("WorldSelectPanel") && Shown("WorldBackButton"));
        Assert.False(Shown("World2Levels"));
        worlds.resetWorldDefaultAnim();
        Assert.False(Find("World3Card").GetComponent<Animator>().GetBool("moveIt"));

        Find<GoToSettings>().WorldsToMenu();
        Assert.Equal(0, WorldSelection.selectedWorld);
        Host.Run(2);
        Assert.False(Shown("WorldsPanel"));
        Assert.True(Shown("TitlePanel") && Shown("MainmenuPanel"));
    }

    [Fact]
    public void WorldUnlocker_ShowsTheStars_AndUnlocksByBands_WithFireworks()
    {
        PlayerPrefs.SetInt("TotalStars", 32);
        LoadMenuDown();
        Assert.Equal("32", Find("StarText").GetComponent<Text>().text);
        Assert.Equal(1, PlayerPrefs.GetInt("World3Unlocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("World2Unlocked"));
        Host.Run(2.1f);
        Find("WorldsPanel").SetActive(true);
        Assert.All(Enumerable.Range(1, 5), i => Assert.True(Shown("FireWork" + i)));

        PlayerPrefs.SetInt("TotalStars", 0);
        Load(2);
        Host.Run(2.1f);
        Find("WorldsPanel").SetActive(true);
        Assert.All(Enumerable.Range(1, 5), i => Assert.False(Shown("FireWork" + i)));
        Assert.Equal("0", Find("StarText").GetComponent<Text>().text);
    }

    [Fact]
    public void LevelButtons_AreEnabledUpToEachWorldsSavedStatus()
    {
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
        Find<LevelSelection>().SelectLevel(5);
        Assert.Contains("levelbuttonClip", Played());
        Host.Run(0.65f);
        Assert.Equal(2, Scene);
        Host.Run(0.1f);
        Assert.Equal(5, Scene);
    }
}
