/*
 * Tests the level scene (build index 3) and objects built in code for the camera's follow limits
 * and screen fit, sprite scaling, moving scenery, ripples, typed text, touch panning and
 * screenshots. Tests that need no scene create GameObjects with the component under test and step
 * the host. MainCamera supplies the tagged camera these components look up. The last test
 * integrates the jump velocity numerically to show it reaches its target and checks the red gizmo
 * arc drawn to the mouse.
 */
using System.Collections.Generic;
using System.Linq;
using Dallatia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The camera, moving scenery, UI effects and tools; and the jump's math.</summary>
public class SceneryTests : SceneTest
{
    /// <summary>
    /// Looks the player up on each use, so after a reload it refers to the new scene's player.
    /// </summary>
    static GameObject Player => Find("Player");

    static GameObject MainCamera()
    {
        // The MainCamera tag is what makes Camera.main return this object.
        GameObject cam = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    [Fact]
    public void Camera_FollowsWithinItsLimits_StopsAtAStopper_AndFitsTheScreen()
    {
        Load(3);
        Host.Step();
        Transform cam = Camera.main.transform;
        CameraFallow follow = cam.GetComponent<CameraFallow>();
        // Places the player, puts the camera back at x 3, steps once, and reports whether the
        // camera moved in x.
        bool Follows(float x, float y)
        {
            Player.transform.position = new Vector3(x, y, 0);
            cam.position = new Vector3(3, 0, -6.28f);
            Host.Step();
            return cam.position.x != 3;
        }
        Assert.True(Follows(10, 0));            // lockY with LimitX alone: x inside 1..40
        Assert.Equal(0, cam.position.y);
        Assert.False(Follows(45, 0));
        follow.LimitY = true;
        Assert.False(Follows(10, 0));           // lockY with any other mix stays still
        follow.lockY = false;
        follow.limitMinYPos = -5;
        follow.limitMaxYPos = 5;
        // With lockY off and y limits -5 to 5, y 2 is followed and raises the camera, y 6 is
        // refused, and x 0 falls outside 1 to 40.
        Assert.True(Follows(10, 2));            // both limits
        Assert.True(cam.position.y > 0);
        Assert.False(Follows(10, 6));
        Assert.False(Follows(0, 2));
        follow.LimitX = false;
        // With LimitX off, x 60 is followed, but y -6 is below the y limit.
        Assert.True(Follows(60, 2));            // LimitY alone
        Assert.False(Follows(60, -6));
        follow.LimitY = false;
        follow.LimitX = true;
        Assert.True(Follows(10, 20));           // LimitX alone, following y too
        Assert.False(Follows(41, 0));

        // Entering the stopper's trigger disables the follow script.
        Touch(Find("CameraStopper"), "OnTriggerEnter2D", Find("Stopper"));
        Assert.False(follow.enabled);

        // The limits are offset by where the target starts: here x 1 + 5 to 40 + 5.
        Load(3);
        Player.transform.position = new Vector3(5, 0, 0);
        Host.Step();
        cam = Camera.main.transform;
        // Starting at x 5 moves the lower bound to 6, so 5.5 is refused and 6.5 is followed.
        Assert.False(Follows(5.5f, 0));
        Assert.True(Follows(6.5f, 0));

        // Reset clears the scene so the fitter sees only the new camera and background.
        Host.Reset();
        Camera ortho = MainCamera().GetComponent<Camera>();
        GameObject background = new GameObject("Background", typeof(SpriteRenderer));
        background.GetComponent<SpriteRenderer>().sprite = new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(2, 4, 0)) };
        ScalableCamera fit = new GameObject("Fitter").AddComponent<ScalableCamera>();
        fit.orthoCam = ortho;
        fit.env = background;
        Host.Step();
        // With sprite bounds 2 by 4, the expected scales are a height of 10 over 4 (2.5) and a
        // width of 10 * 1920 / 1080 over 2 (about 8.889).
        Assert.Equal(10f * 1920 / 1080 / 2, background.transform.localScale.x, 3);
        Assert.Equal(10f / 4, background.transform.localScale.y, 3);
    }

    [Fact]
    public void TransformFormat_SizesTheCamera_AndScalesRootSpritesOnly()
    {
        GameObject cam = MainCamera();
        GameObject root = new GameObject("Root", typeof(SpriteRenderer));
        root.transform.position = new Vector3(1, 2, 0);
        GameObject child = new GameObject("Child", typeof(SpriteRenderer));
        child.transform.parent = root.transform;
        GameObject plain = new GameObject("Plain");
        new GameObject("Formatter").AddComponent<TransformFormat>();
        Host.Step();
        // The formatter sets orthographic size 648 and scales root sprites by 120 in size and
        // position, so (1, 2) becomes (120, 240); child and non-sprite objects keep scale 1, and
        // getTransVel scales a vector by the same 120.
        Assert.Equal(648, cam.GetComponent<Camera>().orthographicSize);
        Assert.Equal(new Vector3(120, 120, 1), root.transform.localScale);
        Assert.Equal(new Vector3(120, 240, 0), root.transform.position);
        Assert.Equal(Vector3.one, child.transform.localScale);
        Assert.Equal(Vector3.one, plain.transform.localScale);
        Vector2 velocity = TransformFormat.getTransVel(new Vector2(1, 2));
        Assert.Equal(120, velocity.x);
        Assert.Equal(240, velocity.y);
    }

    [Fact]
    public void Scenery_RidesMovesTurnsFadesAndWalks()
    {
        Load(3);
        Host.Step();
        GameObject platform = Find("MovingPlatform");
        // Inside the platform's trigger the player rides its 2-unit move. Leaving the trigger, or
        // the Ground collision after re-entering, leaves the player without a parent.
        Touch(platform, "OnTriggerEnter2D", Player);
        platform.transform.position += new Vector3(2, 0, 0);
        Assert.Equal(2, Player.transform.position.x, 4);
        Touch(platform, "OnTriggerExit2D", Player);
        Assert.Null(Player.transform.parent);
        Touch(platform, "OnTriggerEnter2D", Player);
        Find("Ground").SendMessage("OnCollisionEnter2D", new Collision2D(Player.GetComponent<Collider2D>()));
        Assert.Null(Player.transform.parent);

        Transform clouds = Find("CloudLayer").transform;
        // One step moves the layer from -29.995 to -30.005, and the next wraps it to 29.995.
        clouds.localPosition = new Vector3(-29.995f, 0, 0);
        Host.Step();
        Assert.Equal(-30.005f, clouds.localPosition.x, 3);
        Host.Step();
        Assert.Equal(29.995f, clouds.localPosition.x, 3);

        Assert.Equal("BG", Find("Particles").GetComponent<Renderer>().sortingLayerName);

        Transform saw = Find("Saw").transform;
        // The saw is still unrotated (w = 1) at 3.8 s and has turned by 4.8 s.
        Host.Run(3.8f);
        Assert.Equal(1, saw.rotation.w, 5);
        Host.Run(1);
        Assert.NotEqual(1, saw.rotation.w, 2);

        // The Ork eases to each waypoint in turn.
        Transform ork = Find("Ork").transform;
        // Counts changes of direction in x: each turn must happen at 33 when rising starts and at
        // 38 when falling starts, within 70 s of simulated time.
        float last = ork.position.x;
        int turns = 0;
        for (bool rising = false; turns < 2; Host.Step())
        {
            Assert.True(Time.time < 70, "the Ork stopped at " + ork.position.x);
            if (ork.position.x != last && ork.position.x > last != rising)
            {
                rising = !rising;
                turns++;
                Assert.Equal(rising ? 33 : 38, ork.position.x, 0);
            }
            last = ork.position.x;
        }
    }

    [Fact]
    public void Fading_FadesOutWithItsColliderOff_AndBackIn()
    {
        Load(3);
        GameObject fading = Find("FadingPlatform");
        SpriteRenderer sprite = fading.GetComponent<SpriteRenderer>();
        BoxCollider2D collider = fading.GetComponent<BoxCollider2D>();
        // The platform is opaque and solid through 4 s; its collider turns off only once alpha is
        // below 0.01, after 6 s, stays off for 4.9 s more, returns within 0.2 s, and the sprite is
        // opaque again 3.5 s later.
        Host.Run(4);
        Assert.True(sprite.color.a > 0.99f && collider.enabled);
        while (collider.enabled)
            Host.Step();
        Assert.True(sprite.color.a < 0.01f);
        Assert.True(Time.time > 6);
        Host.Run(4.9f);
        Assert.False(collider.enabled);
        Host.Run(0.2f);
        Assert.True(collider.enabled);
        Host.Run(3.5f);
        Assert.True(sprite.color.a > 0.99f);
    }

    [Fact]
    public void Ripples_ComeEveryRate_CyclingColors_AndGrowFadeAndGo()
    {
        // At rate 0.5 the first ripple appears by 0.55 s in white while the emitter's color has
        // already moved to red; the second ripple is red and the emitter moves on to green.
        GameObject ripples = new GameObject("Ripples", typeof(RippleTimer));
        RippleTimer timer = ripples.GetComponent<RippleTimer>();
        timer.Rate = 0.5f;
        timer.Colors = new List<Color> { Color.red, new Color(0, 1, 0) };
        UIRipple emitter = ripples.GetComponent<UIRipple>();
        Host.Run(0.55f);
        Assert.Equal(1, ripples.transform.childCount);
        Ripple first = ripples.transform.GetChild(0).GetComponent<Ripple>();
        Assert.Equal(Color.white, first.StartColor);
        Assert.Equal(Color.red, emitter.StartColor);
        Host.Run(0.5f);
        Assert.Equal(2, ripples.transform.childCount);
        Assert.Equal(Color.red, ripples.transform.GetChild(1).GetComponent<Ripple>().StartColor);
        Assert.Equal(0, emitter.StartColor.r);

        // Each step a ripple grows and fades, and within 5.5 s it is destroyed, which Unity's ==
        // null reports.
        Vector3 size = first.transform.localScale;
        float alpha = first.GetComponent<Image>().color.a;
        Host.Step();
        Assert.True(first.transform.localScale.x > size.x && first.GetComponent<Image>().color.a < alpha);
        Host.Run(5.5f);
        Assert.True(first == null);
    }

    [Fact]
    public void TextTransition_TypesItsStringLetterByLetter()
    {
        Text text = new GameObject("Text", typeof(Text)).GetComponent<Text>();
        TextTransition typer = new GameObject("Typer").AddComponent<TextTransition>();
        typer._text = text;
        // The first letter appears on the first step and the second by 0.2 s; by 3.4 s the whole
        // 16-letter string is shown.
        Host.Step();
        Assert.Equal("a", text.text);
        Host.Run(0.2f);
        Assert.Equal("as", text.text);
        Host.Run(3.2f);
        Assert.Equal("asasdasdasdsadsa", text.text);
    }

    [Fact]
    public void TouchMe0_PansWhileHeld_AndReportsTheSwipeDirection()
    {
        MainCamera();
        GameObject panned = new GameObject("Panned", typeof(TouchMe0));
        // Holding the mouse and moving from (100, 100) to (292, 208) moves the object by 0.05 in x
        // and z; the press frame itself does not move it.
        Host.SetMouse(new Vector3(100, 100, 0));
        Host.PressMouse();
        Host.Step();
        Assert.Equal(Vector3.zero, panned.transform.position);
        Host.SetMouse(new Vector3(292, 208, 0));
        Host.Step();
        Assert.Equal(new Vector3(0.05f, 0, 0.05f), panned.transform.position);

        // A finger also drives the mouse, as touches do by default.
        Host.ReleaseMouse();
        Host.Step();
        // Sets the mouse and one touch together, pressing on Began and releasing on Ended, then
        // steps once.
        void Finger(TouchPhase phase, float x, float y)
        {
            if (phase == TouchPhase.Began)
                Host.PressMouse();
            if (phase == TouchPhase.Ended)
                Host.ReleaseMouse();
            Host.SetMouse(new Vector3(x, y, 0));
            Host.SetTouches(new Touch { phase = phase, position = new Vector2(x, y) });
            Host.Step();
        }
        Finger(TouchPhase.Began, 500, 500);
        Assert.Equal("began", TouchMe0.touchStatus);
        // A move to smaller x reports "right" and a move to larger x reports "left"; Ended sets
        // the status to "ended" and clears the direction.
        Finger(TouchPhase.Moved, 400, 505);
        Assert.Equal("right", TouchMe0.directionStatusForce);
        Finger(TouchPhase.Moved, 450, 505);
        Assert.Equal("left", TouchMe0.directionStatusForce);
        Finger(TouchPhase.Ended, 450, 505);
        Assert.Equal("ended", TouchMe0.touchStatus);
        Assert.Equal(string.Empty, TouchMe0.directionStatusForce);
    }

    [Fact]
    public void CaptureScreenshot_SavesNumberedShots_SetsTimeScale_AndShowsTheCanvas()
    {
        GameObject canvas = new GameObject("Canvas");
        CaptureScreenshot capture = new GameObject("Capture").AddComponent<CaptureScreenshot>();
        capture.mainCanvas = canvas;
        capture.timeScaler = 0.5f;
        // Each P press saves the next numbered shot with a factor of 3; timeScale takes the
        // timeScaler value, and the canvas follows enableCanvas on each step.
        Host.KeyDown(KeyCode.P);
        Host.Step();
        Host.KeyDown(KeyCode.P);
        Host.Step();
        Assert.Equal(new[] { ("F:\\1.png", 3), ("F:\\2.png", 3) }, Host.Screenshots);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(canvas.activeSelf);
        capture.enableCanvas = false;
        Host.Step();
        Assert.False(canvas.activeSelf);
    }

    [Fact]
    public void Trajectory_CarriesTheBodyToItsDestination_AndTheGizmoArcEndsThere()
    {
        Vector3 origin = new Vector3(1, -2, 0), dest = new Vector3(6, 3, 0);
        // 15000 steps of 0.0001 s cover the 1.5 s flight; each step advances position exactly for
        // constant gravity, so the body ends within 0.001 of dest.
        Vector3 velocity = TrajectoryMath.CalculateVelocity(origin, dest, 1.5f);
        Vector3 body = origin;
        const float dt = 0.0001f;
        for (int i = 0; i < 15000; i++)
        {
            body += (velocity + Physics.gravity * (dt / 2)) * dt;
            velocity += Physics.gravity * dt;
        }
        Assert.True((body - dest).magnitude < 0.001f);

        Load(3);
        // Holding the mouse over world (4, 2) for 0.2 s draws red gizmo lines from the origin to
        // that point.
        Host.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(4, 2, 0)));
        Host.PressMouse();
        Host.Run(0.2f);
        List<(Vector3 from, Vector3 to, Color color)> arc = Host.DrawGizmos();
        Assert.Equal(Vector3.zero, arc.First().from);
        Assert.Equal(4, arc.Last().to.x, 3);
        Assert.Equal(2, arc.Last().to.y, 3);
        Assert.All(arc, line => Assert.Equal(Color.red, line.color));
    }
}
