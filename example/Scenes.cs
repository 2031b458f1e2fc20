/*
 * Registers a builder method for scene indices 0, 2 and 3 to 19 in Host's scene table, and leaves
 * index 1 without one. Each builder creates its scene's objects through the Obj helpers, sets the
 * game scripts' public fields to the objects they refer to, and calls FillAssets as its last step.
 * The Obj family creates and places objects, and Off deactivates one. Btn, Txt and Img return the
 * main component of a new UI object. FillAssets visits every object created so far and fills only
 * fields that are still empty, so fields set before it run keep their values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dallatia;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of loading the game's scenes: each scene is built from the real scripts, wired
/// as the scene file would wire them, with blank placeholders for art, sounds and effect prefabs.
/// Build index 0 is the splash, 2 the main menu, and 3 up to SceneCount - 1 the levels. World
/// objects are in world units; canvas objects in screen pixels of a 1920 x 1080 screen.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every index from 3 to SceneCount - 1 gets the same Level builder, so all levels share one
    /// layout. Raising this value adds more levels and also changes the count given to Host.
    /// </summary>
    public const int SceneCount = 20;
    /// <summary>
    /// The layer for every Platform. The PropulsionPad masks in Menu and Level are built as 1
    /// &lt;&lt; GroundLayer, which is 1 &lt;&lt; 8 = 256, so the two must change together.
    /// </summary>
    public const int GroundLayer = 8;

    /// <summary>
    /// Must run before Host.LoadScene, as Program does.
    /// </summary>
    public static void Register()
    {
        Host.Scenes[0] = Splash;
        Host.Scenes[2] = Menu;
        for (int i = 3; i < SceneCount; i++)
            Host.Scenes[i] = Level;
        Host.SceneCount = SceneCount;
    }

    /// <summary>
    /// Parents the object first and sets its world position afterwards, so x and y are absolute and
    /// not relative to the parent. z is always 0.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x, float y, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Places the new object on its parent's world position, or at the origin when parent is null.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        Vector3 at = parent ? parent.position : Vector3.zero;
        return Obj(name, parent, at.x, at.y, components);
    }

    /// <summary>
    /// Returns the same object so creating and hiding fit in one expression. Children created later
    /// under a hidden object stay active themselves but are inactive in the hierarchy.
    /// </summary>
    static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Each button also gets an Image and an Animator. WorldSelection later reads the Animator of
    /// each world card.
    /// </summary>
    static Button Btn(string name, Transform parent) => Obj(name, parent, typeof(Button), typeof(Image), typeof(Animator)).GetComponent<Button>();
    static Text Txt(string name, Transform parent) => Obj(name, parent, typeof(Text)).GetComponent<Text>();
    /// <summary>
    /// Unlike Btn and Txt, which sit on their parent's position, images take an explicit screen
    /// position.
    /// </summary>
    static Image Img(string name, Transform parent, float x, float y) => Obj(name, parent, x, y, typeof(Image)).GetComponent<Image>();

    /// <summary>A ground piece the player stands on: its top is at y + 0.5.</summary>
    static GameObject Platform(string name, Transform parent, float x, float y, float width, string tag)
    {
        GameObject go = Obj(name, parent, x, y, typeof(BoxCollider2D), typeof(SpriteRenderer));
        // A height of 1 is centred on y. For example, Ground at x = 20, y = -1 with width 60 spans
        // x from -10 to 50, and its top is at -0.5.
        go.GetComponent<BoxCollider2D>().size = new Vector2(width, 1);
        // The tag differs between pieces (TutorialStatus, Platform, WoodPlatform), while the layer
        // is the same for all of them and matches the pads' grounded mask.
        go.tag = tag;
        go.layer = GroundLayer;
        return go;
    }

    static GameObject Player(string name, float x, float y, params Type[] scripts)
    {
        // The caller's scripts are added first, then the fixed set every player gets:
        // PropulsionPad, body, collider, line renderer, sprite and animator.
        GameObject player = Obj(name, null, x, y, scripts.Concat(new[] { typeof(PropulsionPad), typeof(Rigidbody2D), typeof(PolygonCollider2D),
            typeof(LineRenderer), typeof(SpriteRenderer), typeof(Animator) }).ToArray());
        player.tag = "Player";
        // A box 0.8 wide and 1 tall centred on the player, so a player at y sits on ground whose
        // top is at y - 0.5.
        player.GetComponent<PolygonCollider2D>().size = new Vector2(0.8f, 1);
        return player;
    }

    static Transform MainCamera(float x, float y, float z, params Type[] scripts)
    {
        // Camera is added before any follow script. The object is created at the origin and moved
        // afterwards, because Obj always sets z to 0.
        GameObject cam = Obj("Main Camera", null, new[] { typeof(Camera) }.Concat(scripts).ToArray());
        // Camera.main finds the camera by this tag.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(x, y, z);
        return cam.transform;
    }

    /// <summary>
    /// What a scene leaves to its assets: every sound, sprite and prefab field of the game's scripts
    /// still empty gets a blank one named after the field.
    /// </summary>
    static void FillAssets()
    {
        // The object list is copied before the walk, so the set of objects visited is fixed when
        // it starts. Only components whose class is in Audio's assembly are filled, so engine
        // components such as Image or Camera are left alone.
        foreach (Component c in Host.Objects.ToList().SelectMany(g => g.GetComponents<Component>()).Where(c => c.GetType().Assembly == typeof(Audio).Assembly))
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // A field that already holds a live Unity object is skipped, so wiring done
                // earlier in the builder stays. Unity's bool conversion also counts a destroyed
                // object as empty.
                if (f.GetValue(c) as UnityEngine.Object)
                    continue;
                // Only AudioClip, Sprite and GameObject fields are filled, and other types such as
                // Image stay as the builder left them. For example, Audio's jumpClip becomes a
                // clip named jumpClip.
                if (f.FieldType == typeof(AudioClip))
                    f.SetValue(c, new AudioClip(f.Name));
                else if (f.FieldType == typeof(Sprite))
                    f.SetValue(c, new Sprite { name = f.Name });
                else if (f.FieldType == typeof(GameObject))
                    f.SetValue(c, Host.Prefab(f.Name));
            }
    }

    /// <summary>
    /// Canvas1 starts inactive, so its Logo gets no Awake or Start until something activates it.
    /// Canvas0 holds the fading logo image.
    /// </summary>
    static void Splash()
    {
        MainCamera(0, 0, -10);
        GameObject canvas0 = Obj("Canvas0", null, typeof(SplashFade));
        GameObject canvas1 = Off(Obj("Canvas1", null));
        Obj("Logo", canvas1.transform, typeof(Logo), typeof(AudioSource), typeof(Animator));

        SplashFade fade = canvas0.GetComponent<SplashFade>();
        fade.Canvas0 = canvas0;
        fade.Canvas1 = canvas1;
        // Placed at 960, 540, the centre of the screen space.
        fade.MadLogo = Img("MadLogo", canvas0.transform, 960, 540);
        // Alpha 0: the logo starts fully transparent.
        fade.MadLogo.color = new Color(1, 1, 1, 0);
        fade.startFadeTime = 0.5f;
        fade.FadeIn_delay = 1f;
        fade.FadeOut_delay = 1.5f;
        // Runs last, after every field this builder sets.
        FillAssets();
    }

    static void Menu()
    {
        // The camera starts 11 units above MenuPoint at (-58, -1), which is the destination given
        // to CameraMoveDown below.
        Transform cam = MainCamera(-58, 10, -11);
        // The guide hides itself in its Start, before CameraMoveDown's Start shows it on a later load.
        GameObject guide = Obj("MM_Character", null, -60, -2, typeof(MM_Character), typeof(Animator));
        // Its entry animation ends by calling startTalking.
        guide.GetComponent<Animator>().events.Add((1f, "startTalking"));
        // One object carries all the menu scripts. BGMusic is shared this way by GoToSettings,
        // CameraMoveDown and Tutorial.
        GameObject gm = Obj("GameManager", null, typeof(Audio), typeof(AudioSource), typeof(BGMusic), typeof(GoToSettings), typeof(ShowTitle),
            typeof(ShowButtons), typeof(CameraMoveDown), typeof(WorldSelection), typeof(WorldUnlocker), typeof(LevelsUnlocker),
            typeof(LevelSelection), typeof(Tutorial), typeof(ExitGame));
        // The player's Update clears the jump arc that the force bar's Update then draws.
        GameObject character = Player("TutorialPlayer", -47, -2.5f, typeof(T_Character));
        // The scores text is a child of the same object.
        GameObject playGames = Obj("PlayGames", null, typeof(GooglePlayGameServiceScript));
        playGames.GetComponent<GooglePlayGameServiceScript>().scoresText = Txt("ScoresText", playGames.transform);
        // Created on every menu load. AdsManager keeps only its first instance.
        Obj("AdsManager", null, typeof(AdsManager));

        // These points are handed to GoToSettings, CameraMoveDown and Tutorial below.
        // TutorialPoint goes only to Tutorial.
        Transform menuPoint = Obj("MenuPoint", null, -58, -1).transform;
        Transform settingsPoint = Obj("SettingsPoint", null, -58, 6).transform;
        Transform worldsPoint = Obj("WorldsPoint", null, -38, 0).transform;
        Transform tutorialPoint = Obj("TutorialPoint", null, -40, 0).transform;

        // The menu canvas.
        Transform canvas = Obj("MenuCanvas", null, 960, 540).transform;
        GameObject titlePanel = Obj("TitlePanel", canvas);
        // Both title parts start hidden.
        Transform crazyTitle = Off(Obj("CrazyTitle", titlePanel.transform, typeof(Image), typeof(Animator))).transform;
        Transform jumperTitle = Off(Obj("JumperTitle", titlePanel.transform, typeof(Image), typeof(Animator))).transform;
        GameObject mainmenuPanel = Obj("MainmenuPanel", canvas);
        // The array order is the index used below: 0 play, 1 tutorial, 2 settings, 3 achievements,
        // 4 credits, 5 google, 6 profile, 7 rate it. Reordering it changes which button
        // GoToSettings, ShowButtons, MM_Character and Tutorial receive.
        string[] buttonNames = { "PlayButton", "TutorialButton", "SettingsButton", "AchievementsButton", "CreditsButton", "GoogleButton", "ProfileButton", "RateItButton" };
        List<Button> menuButtons = buttonNames.Select(n => Btn(n, mainmenuPanel.transform)).ToList();
        // Every menu button starts hidden.
        foreach (Button b in menuButtons)
            b.gameObject.SetActive(false);
        GameObject settingsPanel = Off(Obj("SettingsPanel", canvas));
        GameObject creditsPanel = Off(Obj("CreditsPanel", canvas));
        GameObject worldsPanel = Off(Obj("WorldsPanel", canvas));
        GameObject worldSelectPanel = Obj("WorldSelectPanel", worldsPanel.transform);
        // Cards World1Card to World4Card. All but the first start not interactable, and those
        // three are exactly the list given to WorldUnlocker.
        List<Button> worldCards = Enumerable.Range(1, 4).Select(i => Btn("World" + i + "Card", worldSelectPanel.transform)).ToList();
        foreach (Button card in worldCards.Skip(1))
            card.interactable = false;
        GameObject worldBackButton = Btn("WorldBackButton", worldSelectPanel.transform).gameObject;
        Text starText = Txt("StarText", worldSelectPanel.transform);
        // Five fireworks, all hidden at the start.
        List<GameObject> fireWorks = Enumerable.Range(1, 5).Select(i => Off(Obj("FireWork" + i, worldSelectPanel.transform))).ToList();
        List<GameObject> levelPanels = Enumerable.Range(1, 4).Select(i => Off(Obj("World" + i + "Levels", worldsPanel.transform))).ToList();
        // Ten buttons per world panel: W1Level0 to W1Level9, and so on. w counts from 0, hence w +
        // 1 in the name, while l is the 0-based level index.
        List<Button>[] levelButtons = levelPanels.Select((p, w) => Enumerable.Range(0, 10).Select(l => Btn("W" + (w + 1) + "Level" + l, p.transform)).ToList()).ToArray();
        GameObject tutorialPanel = Off(Obj("TutorialPanel", canvas));
        GameObject returnPanel = Off(Obj("ReturnPanel", canvas));
        GameObject goBackPanel = Off(Obj("GoBackPanel", canvas));
        GameObject exitCanvas = Off(Obj("ExitCanvas", canvas));
        GameObject controlCanvas = Off(Obj("TutorialControls", canvas));
        // Lives under TutorialControls, which starts inactive.
        GameObject forceSlider = Obj("TutorialForceBar", controlCanvas.transform, typeof(ScaleMov));

        // The talking guide and its dialogue.
        GameObject guideDialogue = Obj("GuideDialogue", canvas, typeof(Image), typeof(Animator));
        // The rate and skip buttons start hidden. The yes, no and ok buttons stay active.
        MM_Character mm = guide.GetComponent<MM_Character>();
        mm.dialogueBox = guideDialogue;
        mm.DialogueBox = guideDialogue.GetComponent<Image>();
        mm.talkingText = Txt("GuideText", guideDialogue.transform);
        mm.inputField = Obj("AnswerField", guideDialogue.transform, typeof(InputField)).GetComponent<InputField>();
        mm.yesButton = Btn("YesButton", guideDialogue.transform);
        mm.noButton = Btn("NoButton", guideDialogue.transform);
        mm.okButton = Btn("OkButton", guideDialogue.transform);
        mm.rateUsButtonYes = Btn("RateYesButton", guideDialogue.transform);
        mm.rateUsButtonNo = Btn("RateNoButton", guideDialogue.transform);
        mm.tutorialButtonYes = Btn("SkipYesButton", guideDialogue.transform);
        foreach (Button b in new[] { mm.rateUsButtonYes, mm.rateUsButtonNo, mm.tutorialButtonYes })
            b.gameObject.SetActive(false);
        // Indices 7, 1 and 0 are RateItButton, TutorialButton and PlayButton in buttonNames.
        mm.RateItButton = menuButtons[7];
        mm.tutorialButton = menuButtons[1];
        mm.playButton = menuButtons[0];
        mm.tutorialPanel = tutorialPanel;

        // The tutorial ground, the pipe the player comes out of, and the player.
        GameObject pipeHole = Obj("PipeHole", null, -47, -2);
        // The edge collider sits on the pipe hole's position, (-47, -2).
        Collider2D pipeHoleCollider = Obj("PipeHoleEdge", pipeHole.transform, typeof(BoxCollider2D)).GetComponent<Collider2D>();
        // Tops are at -3 for platforms centred at x = -47, -43 and -39. The player at (-47, -2.5)
        // has a 1-tall collider whose bottom reaches -3, exactly platform0's top.
        GameObject platform0 = Platform("TutorialPlatform0", null, -47, -3.5f, 3, "TutorialStatus");
        GameObject platform1 = Platform("TutorialPlatform1", null, -43, -3.5f, 2, "TutorialStatus");
        GameObject platform2 = Platform("TutorialPlatform2", null, -39, -3.5f, 2, "TutorialStatus");
        GameObject part0 = Off(Obj("TutorialPart0", null));
        Transform triggers = Obj("Triggers", part0.transform).transform;
        // The triggers sit 0.1 above the tops of platform1 and platform2.
        Obj("TriggerA", triggers, -43, -2.9f, typeof(BoxCollider2D), typeof(TutorialTrigger));
        Obj("TriggerB", triggers, -39, -2.9f, typeof(BoxCollider2D), typeof(TutorialTrigger));
        // TutorialPart0 and TutorialPart2 are world objects. TutorialPart1 is on the canvas and
        // holds the three hidden hands.
        GameObject part1 = Off(Obj("TutorialPart1", canvas));
        Transform sliderHand = Off(Obj("SliderHand", part1.transform)).transform;
        Transform firstJumpHand = Off(Obj("FirstJumpHand", part1.transform)).transform;
        Transform secondJumpHand = Off(Obj("SecondJumpHand", part1.transform)).transform;
        GameObject part2 = Obj("TutorialPart2", null);
        // Hidden inside TutorialPart2, which itself stays active, as do the hidden knobs next to
        // it.
        Off(Platform("TutorialPlatform3", part2.transform, -35, -3.5f, 2, "TutorialStatus"));
        // Tagged hurdle, the same tag as the level's Hurdle.
        GameObject knobs = Off(Obj("Knobs", part2.transform, -37, -3, typeof(BoxCollider2D)));
        knobs.tag = "hurdle";

        // Body, Head and Hint are nested under the player, each at the player's position.
        Obj("Hint", Obj("Head", Obj("Body", character.transform).transform).transform);
        GameObject tutorialDialogue = Off(Obj("TutorialDialogue", canvas, typeof(Image), typeof(Animator)));
        T_Character teacher = character.GetComponent<T_Character>();
        teacher.dialogueBox = tutorialDialogue;
        teacher.DialogueBox = tutorialDialogue.GetComponent<Image>();
        teacher.talkingText = Txt("TutorialText", tutorialDialogue.transform);
        teacher.yesButton = Btn("TutorialYesButton", tutorialDialogue.transform);
        teacher.noButton = Btn("TutorialNoButton", tutorialDialogue.transform);
        teacher.okButton = Btn("TutorialOkButton", tutorialDialogue.transform);
        teacher.ReturnPanel = returnPanel;
        teacher.ControlPanel = controlCanvas;
        // The teacher's part fields are numbered one higher than the scene's: tutorialPart1 is
        // TutorialPart0, and so on. Tutorial below gets them under matching names.
        teacher.tutorialPart1 = part0;
        teacher.tutorialPart2 = part1;
        teacher.tutorialPart3 = part2;
        teacher.forceSlider = forceSlider;
        teacher.sliderHand = sliderHand;
        teacher.firstJumpHand = firstJumpHand;
        teacher.secondJumpHand = secondJumpHand;
        // Unlike the Level pad, the menu pad gets no lives, life icons or life-over panel.
        PropulsionPad pad = character.GetComponent<PropulsionPad>();
        pad.GameManager = gm;
        pad.controlPanel = controlCanvas;
        // 1 << 8 = 256, only the platforms' layer.
        pad.layerMaskForGrounded = 1 << GroundLayer;
        pad.forceSlider = forceSlider;
        pad.forceSliderComponent = forceSlider.GetComponent<ScaleMov>();
        mm.tutorialCharacter = character;
        mm.tutorialPipeHole = pipeHole;

        // The GameManager's scripts.
        GoToSettings settings = gm.GetComponent<GoToSettings>();
        settings.settingsPanel = settingsPanel;
        settings.creditsPanel = creditsPanel;
        settings.titlePanel = titlePanel;
        settings.mainmenuPanel = mainmenuPanel;
        settings.worldsPanel = worldsPanel;
        // Each on/off pair is created active under the inactive settings panel.
        settings.SoundOn = Obj("SoundOn", settingsPanel.transform);
        settings.SoundOff = Obj("SoundOff", settingsPanel.transform);
        settings.MusicOn = Obj("MusicOn", settingsPanel.transform);
        settings.MusicOff = Obj("MusicOff", settingsPanel.transform);
        settings.predictLineOn = Obj("PredictionLineOn", settingsPanel.transform);
        settings.predictLineOff = Obj("PredictionLineOff", settingsPanel.transform);
        // The first seven buttons: everything but RateItButton.
        settings.mainmenuButtons = menuButtons.Take(7).ToList();
        // The list order is CrazyTitle first, then JumperTitle.
        settings.Titles = new List<Image> { crazyTitle.GetComponent<Image>(), jumperTitle.GetComponent<Image>() };
        settings.mainCam = cam;
        settings.settingsDestinationPoint = settingsPoint;
        settings.worldsDestinationPoint = worldsPoint;
        settings.menuDestinationPoint = menuPoint;
        settings.pipeHole = pipeHole.transform;
        settings.character = character.transform;
        settings.part0 = part0.transform;
        settings.part1 = part1.transform;
        settings.bgMusicComponent = gm.GetComponent<BGMusic>();

        ShowTitle title = gm.GetComponent<ShowTitle>();
        title.crazyTitle = crazyTitle;
        title.JumperTitle = jumperTitle;

        // Each field takes the button at its index in buttonNames.
        ShowButtons buttons = gm.GetComponent<ShowButtons>();
        buttons.playButton = menuButtons[0];
        buttons.tutorialButton = menuButtons[1];
        buttons.settingsButton = menuButtons[2];
        buttons.acheivementsButton = menuButtons[3];
        buttons.creditsButton = menuButtons[4];
        buttons.googleButton = menuButtons[5];
        buttons.ProfileButton = menuButtons[6];
        buttons.rateItButton = menuButtons[7];

        // The guide object goes to CameraMoveDown here and to MM_Character's own script.
        CameraMoveDown moveDown = gm.GetComponent<CameraMoveDown>();
        moveDown.bgMusicComponent = gm.GetComponent<BGMusic>();
        moveDown.mmCharacter = guide;
        moveDown.mainCam = cam;
        moveDown.destinationPoint = menuPoint;

        WorldSelection worlds = gm.GetComponent<WorldSelection>();
        worlds.WorldSelectPanel = worldSelectPanel;
        worlds.WorldBackButton = worldBackButton;
        // One Animator per card, in card order 1 to 4.
        worlds.worldAnims = worldCards.Select(b => b.GetComponent<Animator>()).ToList();
        worlds.worldPanels = levelPanels;

        WorldUnlocker unlocker = gm.GetComponent<WorldUnlocker>();
        // The same three cards that were made non-interactable above.
        unlocker.worldButtons = worldCards.Skip(1).ToList();
        unlocker.fireWorks = fireWorks;
        unlocker.starText = starText;

        LevelsUnlocker levels = gm.GetComponent<LevelsUnlocker>();
        // World panels 1 to 4 map to levelButtons indices 0 to 3.
        levels.World1LevelList = levelButtons[0];
        levels.World2LevelList = levelButtons[1];
        levels.World3LevelList = levelButtons[2];
        levels.World4LevelList = levelButtons[3];

        Tutorial tutorial = gm.GetComponent<Tutorial>();
        tutorial.mainCam = cam;
        tutorial.character = character.transform;
        // Both fields hold the same player transform.
        tutorial.tutorialCharacter = character.transform;
        tutorial.pipeHoleCollider = pipeHoleCollider;
        tutorial.PipeHole = pipeHole;
        tutorial.TutorialPlatform0 = platform0;
        tutorial.TutorialPlatform1 = platform1;
        tutorial.TutorialPlatform2 = platform2;
        // These fields take the buttons' GameObjects, not the Button components.
        tutorial.playButton = menuButtons[0].gameObject;
        tutorial.tutorialButton = menuButtons[1].gameObject;
        tutorial.forceSlider = forceSlider;
        tutorial.returnPanel = returnPanel;
        tutorial.settingsPanel = settingsPanel;
        tutorial.titlePanel = titlePanel;
        tutorial.mainmenuPanel = mainmenuPanel;
        tutorial.tutorialPanel = tutorialPanel;
        tutorial.worldsPanel = worldsPanel;
        tutorial.controlCanvas = controlCanvas;
        tutorial.GoBackPanel = goBackPanel;
        tutorial.TutorialPart0 = part0;
        tutorial.TutorialPart1 = part1;
        tutorial.TutorialPart2 = part2;
        tutorial.tutorialDestinationPoint = tutorialPoint;
        tutorial.menuDestinationPoint = menuPoint;
        tutorial.bgMusicComponent = gm.GetComponent<BGMusic>();
        // The same GoToSettings instance wired above.
        tutorial.settingsComponent = settings;

        gm.GetComponent<ExitGame>().gameExit_canvas = exitCanvas;
        // Runs last, after all wiring.
        FillAssets();
    }

    /// <summary>
    /// Builds one layout for every level. On a ground spanning x from -10 to 50, it places from
    /// left to right: star, coin, key, hurdle, star and saw, acid, checkpoint, crate, star, fading
    /// platform, cage, ork, moving platform and a stopper at 45.
    /// </summary>
    static void Level()
    {
        // The player's Update clears the jump arc that the force bar's Update then draws.
        GameObject player = Player("Player", 0, 0);
        // Every level script shares this one object, and the pad gets it below.
        GameObject gm = Obj("GameManager", null, typeof(Audio), typeof(LevelComplete), typeof(Gameover), typeof(PauseGame),
            typeof(LevelTimer), typeof(AdmobReward), typeof(RewardSystem));
        Obj("AdsManager", null, typeof(AdsManager));

        // The level's canvas.
        Transform canvas = Obj("LevelCanvas", null, 960, 540).transform;
        GameObject controlPanel = Obj("ControlPanel", canvas);
        // Bottom centre, hidden at the start.
        GameObject forceSlider = Off(Obj("ForceSlider", controlPanel.transform, 960, 100, typeof(ScaleMov)));
        Btn("PauseButton", controlPanel.transform);
        Text timerText = Txt("TimerText", canvas);
        GameObject completePanel = Off(Obj("CompletePanel", canvas));
        GameObject pausePanel = Off(Obj("PausePanel", canvas));
        GameObject gameoverPanel = Off(Obj("GameoverPanel", canvas));
        Btn("VideoButton", gameoverPanel.transform);
        GameObject lifeOverPanel = Off(Obj("LifeOverPanel", canvas));
        // Life icons at x = 60, 120 and 180 along y = 1000.
        GameObject[] lives = Enumerable.Range(1, 3).Select(i => Obj("Life" + i, canvas, 60 * i, 1000, typeof(Image), typeof(Animator))).ToArray();
        // Star slots at x = 800, 880 and 960.
        Image[] slots = Enumerable.Range(0, 3).Select(i => Img("StarSlot" + i, canvas, 800 + 80 * i, 1000)).ToArray();
        Image[] flyingStars = Enumerable.Range(0, 3).Select(i => Off(Obj("StarImage" + i, canvas, typeof(Image), typeof(BoxCollider2D))).GetComponent<Image>()).ToArray();
        for (int i = 0; i < 3; i++)
        {
            // Slot i and the flying image tagged Star + i share index i, so Star0 pairs with slot
            // 0.
            slots[i].gameObject.AddComponent<UI_StarCollider>();
            slots[i].gameObject.AddComponent<BoxCollider2D>();
            flyingStars[i].gameObject.tag = "Star" + i;
        }
        // The key's target slot, to the right of the star slots.
        Transform keySlot = Obj("KeySlot", canvas, 1100, 1000).transform;
        Image keyImage = Off(Obj("KeyImage", canvas, typeof(Image))).GetComponent<Image>();
        // Gained stars and placements share positions x = 800, 960 and 1120 at y = 560.
        Image[] gainedStars = Enumerable.Range(0, 3).Select(i => Img("GainedStar" + i, completePanel.transform, 800 + 160 * i, 560)).ToArray();
        Transform[] placements = Enumerable.Range(0, 3).Select(i => Obj("StarPlacement" + i, completePanel.transform, 800 + 160 * i, 560).transform).ToArray();
        // All three start hidden at (400, 300), with their animators disabled.
        Image[] completeStars = Enumerable.Range(0, 3).Select(i => Off(Obj("CompleteStar" + i, completePanel.transform, 400, 300, typeof(Image), typeof(Animator))).GetComponent<Image>()).ToArray();
        foreach (Image star in completeStars)
            star.GetComponent<Animator>().enabled = false;

        // The world.
        GameObject ground = Platform("Ground", null, 20, -1, 60, "Platform");
        ground.AddComponent<UnChilder>();
        // Starts 3 units right of the player. Its follow target is set at the end.
        Transform cam = MainCamera(3, 0, -10, typeof(CameraFallow));
        // Child of the camera, placed on the camera's position.
        Obj("CameraStopper", cam, typeof(StopCamera), typeof(BoxCollider2D));
        // At x = 45, inside the ground's right end at 50.
        Obj("Stopper", null, 45, 0, typeof(BoxCollider2D)).tag = "Stopper";

        // A 2 by 2 box centred at y = 0.5, so its bottom is at -0.5, the ground's top.
        GameObject cage = Obj("Cage", null, 30, 0.5f, typeof(Cage), typeof(BoxCollider2D));
        cage.tag = "Cage";
        cage.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
        // The five cage parts all start with their animators disabled.
        foreach (string part in new[] { "Lock", "Bars", "LeftDoor", "RightDoor", "Bird" })
        {
            GameObject piece = Obj(part, cage.transform, typeof(SpriteRenderer), typeof(Animator));
            piece.GetComponent<Animator>().enabled = false;
        }
        // Hidden speech bubble 2 units above the cage.
        GameObject cageDialogue = Off(Obj("CageDialogue", null, 30, 2.5f));
        Txt("CageText", Obj("Bubble", cageDialogue.transform, typeof(Animator)).transform);
        cage.GetComponent<Cage>().DialogueBox = cageDialogue;

        GameObject key = Obj("Key", null, 10, 1, typeof(KeyScript), typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animator));
        key.tag = "Key";
        KeyScript keyScript = key.GetComponent<KeyScript>();
        keyScript.keyPlacerPos = keySlot;
        keyScript.controlCanvas = controlPanel;
        keyScript.keyImage = keyImage;

        // Stars at x = 5, 15 and 25 (5 + 10 * i). Each star gets all three slots, images and
        // boundaries, not only its own.
        for (int i = 0; i < 3; i++)
        {
            Star star = Obj("Star" + (i + 1), null, 5 + 10 * i, 1, typeof(Star), typeof(SpriteRenderer), typeof(BoxCollider2D)).GetComponent<Star>();
            star.starPlacerPos0 = slots[0].transform;
            star.starPlacerPos1 = slots[1].transform;
            star.starPlacerPos2 = slots[2].transform;
            star.starImage0 = flyingStars[0];
            star.starImage1 = flyingStars[1];
            star.starImage2 = flyingStars[2];
            star.starBoundry0 = slots[0];
            star.starBoundry1 = slots[1];
            star.starBoundry2 = slots[2];
        }

        // Coin, hurdle and acid differ only by tag and height. The acid at -0.8 sits below the
        // ground's top at -0.5.
        Obj("Coin", null, 7, 0, typeof(BoxCollider2D), typeof(SpriteRenderer)).tag = "Coin";
        Obj("Hurdle", null, 12, -0.3f, typeof(BoxCollider2D), typeof(SpriteRenderer)).tag = "hurdle";
        Obj("Acid", null, 18, -0.8f, typeof(BoxCollider2D), typeof(SpriteRenderer)).tag = "acidHurdle";
        // The checkpoint flag starts hidden.
        GameObject checkpoint = Obj("Checkpoint", null, 20, 0);
        Obj("CheckpointTrigger", checkpoint.transform, typeof(BoxCollider2D)).tag = "Checkpoint";
        // The respawn point is 1 unit above the ground's top.
        Obj("RespawnPoint", checkpoint.transform, 20, 0.5f);
        Off(Obj("CheckpointFlag", checkpoint.transform, typeof(SpriteRenderer)));
        ExplosiveCrate crate = Obj("ExplosiveCrate", null, 22, 0, typeof(ExplosiveCrate), typeof(BoxCollider2D), typeof(SpriteRenderer)).GetComponent<ExplosiveCrate>();
        // Set here, so FillAssets leaves this field alone.
        crate.invisibleCollider = Host.Prefab("ExplosionCollider", typeof(BoxCollider2D));
        crate.invisibleCollider.tag = "Explosion";

        // Scenery.
        GameObject clouds = Obj("Clouds", null, 0, 4, typeof(CloudsLoop));
        // Float fields are kept as set, because FillAssets fills only assets.
        CloudsLoop loop = clouds.GetComponent<CloudsLoop>();
        loop.cloudsObject = Obj("CloudLayer", clouds.transform, typeof(SpriteRenderer)).transform;
        loop.endPosition = -30;
        loop.startPosition = 60;
        loop.movingSpeed = 0.01f;
        Obj("Saw", null, 15, 2, typeof(Rotator), typeof(SpriteRenderer));
        // Tagged WoodPlatform on the ground layer. Its top is at 1.5.
        GameObject fading = Platform("FadingPlatform", null, 26, 1, 2, "WoodPlatform");
        fading.AddComponent<Fading>();
        GameObject ork = Obj("Ork", null, 35, 3, typeof(Orks), typeof(SpriteRenderer));
        // Waypoints at x = 33 and 38 on either side of the ork at 35, at the same height.
        ork.GetComponent<Orks>().waypoints = new List<Transform> { Obj("Waypoint1", null, 33, 3, typeof(Waypoint)).transform, Obj("Waypoint2", null, 38, 3, typeof(Waypoint)).transform };
        // Gameover receives this platform's transform as movingPlatform1.
        GameObject movingPlatform = Platform("MovingPlatform", null, 40, 0, 2, "WoodPlatform");
        movingPlatform.AddComponent<ChildMaker>();
        movingPlatform.AddComponent<Animator>();
        Obj("Particles", null, 0, 5, typeof(ParticleSystem), typeof(Renderer), typeof(SortParticleSys));

        // The GameManager's and the player's wiring.
        LevelComplete complete = gm.GetComponent<LevelComplete>();
        // LevelComplete and Gameover share the control, pause, game-over and complete panels.
        complete.ControlPanel = controlPanel;
        complete.PausePanel = pausePanel;
        complete.GameroverPanel = gameoverPanel;
        complete.CompeletePanel = completePanel;
        complete.star0 = completeStars[0];
        complete.star1 = completeStars[1];
        complete.star2 = completeStars[2];
        complete.starPlacement0 = placements[0];
        complete.starPlacement1 = placements[1];
        complete.starPlacement2 = placements[2];
        complete.gainedStar0 = gainedStars[0];
        complete.gainedStar1 = gainedStars[1];
        complete.gainedStar2 = gainedStars[2];

        Gameover gameover = gm.GetComponent<Gameover>();
        gameover.ControlPanel = controlPanel;
        gameover.GameoverPanel = gameoverPanel;
        gameover.PausePanel = pausePanel;
        gameover.LevelCompletePanel = completePanel;
        gameover.LifeoverPanel = lifeOverPanel;
        gameover.movingPlatform1 = movingPlatform.transform;

        PauseGame pause = gm.GetComponent<PauseGame>();
        pause.pausePanel = pausePanel;
        pause.controlPanel = controlPanel;
        gm.GetComponent<LevelTimer>().timerText = timerText;

        PropulsionPad pad = player.GetComponent<PropulsionPad>();
        // Three lives, matching the three life icons wired below.
        pad.life = 3;
        pad.GameManager = gm;
        pad.lifeOverPanel = lifeOverPanel;
        pad.controlPanel = controlPanel;
        // 1 << 8 = 256, the same mask as in the menu.
        pad.layerMaskForGrounded = 1 << GroundLayer;
        pad.forceSlider = forceSlider;
        pad.forceSliderComponent = forceSlider.GetComponent<ScaleMov>();
        pad.lifeNo1 = lives[0];
        pad.lifeNo2 = lives[1];
        pad.lifeNo3 = lives[2];

        CameraFallow follow = cam.GetComponent<CameraFallow>();
        // The camera follows the player. LimitY is off.
        follow.target = player.transform;
        follow.LimitY = false;
        // Runs last, so the crate's prefab above is kept.
        FillAssets();
    }
}
