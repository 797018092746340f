/*
 * Tests the scenery and menu scripts: pointing arrows, arrow waypoints, tutorial points, graphics
 * settings, the coin balance, the cross-promo icon, menu tweens, self-disabling and moving props,
 * and a prop placed at a screen corner. Each test builds objects in code, sets public fields and
 * advances the engine with Engine.Step or Level.Run. It then checks transforms, active flags,
 * text, PlayerPrefs or the captured log. Expected angles and positions follow from the engine's
 * Transform and Camera maths: Euler angles wrapped to 0–360, a 60-degree view and a 1280 by 720
 * screen.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests : SceneTest
{
    static GameObject At(string name, Vector3 position)
    {
        GameObject g = new GameObject(name);
        g.transform.position = position;
        return g;
    }

    [Fact]
    public void ArrowsTurnTowardTheirTargetAndLookAt2DStaysLevel()
    {
        // Seen from the origin, the target is 10 up and 10 ahead, 45 degrees above level. Looking
        // up is a negative pitch, and -45 kept within 0–360 reads 315, while the 2D arrow keeps a
        // pitch of 0.
        GameObject target = At("Target", new Vector3(0, 10, 10));
        LookAt arrow = new GameObject("Arrow").AddComponent<LookAt>();
        arrow.targets = new[] { target };
        LookAt2D arrow2D = new GameObject("Arrow2D").AddComponent<LookAt2D>();
        arrow2D.targets = new[] { target };
        Engine.Step(0.02f);
        Assert.Equal(315, arrow.transform.localEulerAngles.x, 3);
        Assert.Equal(0, arrow2D.transform.localEulerAngles.x);

        // A target at x 10 on the ground lies 90 degrees to the right of +z, since atan2(10, 0) is
        // 90 degrees.
        target.transform.position = new Vector3(10, 0, 0);
        Engine.Step(0.02f);
        Assert.Equal(90, arrow2D.transform.localEulerAngles.y, 3);
    }

    [Fact]
    public void IncrementingStepsOnHidesOnANullEntryAndAtTheEnd()
    {
        LookAt arrow = new GameObject("Arrow").AddComponent<LookAt>();
        arrow.useArrow = true;
        // The middle target is null. One step aims at index 0; stepping to the null entry hides
        // the arrow, and stepping to C shows it again. Stepping past the end hides it while the
        // index stays at 2.
        arrow.targets = new[] { At("A", new Vector3(0, 0, 1)), null, At("C", new Vector3(0, 0, 3)) };
        Engine.Step(0.02f);
        arrow.IncrementTarget();
        Assert.False(arrow.gameObject.activeSelf);
        arrow.IncrementTarget();
        Assert.True(arrow.gameObject.activeSelf);
        Assert.Same(arrow.targets[2], arrow.currentTarget);
        arrow.IncrementTarget();
        Assert.False(arrow.gameObject.activeSelf);
        Assert.Equal(2, arrow.currentTargetNumber);
    }

    [Fact]
    public void AWaypointAdvancesTheArrowsOnceAfterItsDelayAndGameManagerSkipsAnUnusedArrow()
    {
        Level level = Started();
        level.gameManager.arrow = new GameObject("Arrow").AddComponent<LookAt>();
        level.gameManager.arrow.targets = new[] { At("A", new Vector3(0, 0, 1)), At("B", new Vector3(0, 0, 2)), At("C", new Vector3(0, 0, 3)) };
        GameObject next = new GameObject("NextWaypoint");
        next.SetActive(false);
        ArrowWaypointScript waypoint = new GameObject("Waypoint").AddComponent<ArrowWaypointScript>();
        waypoint.gameManager = level.gameManager;
        waypoint.nextWaypoint = next;
        waypoint.delay = 1;
        Engine.Step(0.02f);

        // The second entry comes 0.5 seconds after the first. The check at 1.6 seconds falls after
        // both one-second delays would have run out, and it shows the arrow moved from 0 to 1 only
        // once.
        waypoint.gameObject.SendMessage("OnTriggerEnter", level.player.GetComponent<Collider>());
        Level.Run(0.5f);
        waypoint.gameObject.SendMessage("OnTriggerEnter", level.player.GetComponent<Collider>());
        Level.Run(1.1f);
        Assert.Equal(1, level.gameManager.arrow.currentTargetNumber);
        // The next waypoint turns on and this one turns off.
        Assert.True(next.activeSelf);
        Assert.False(waypoint.gameObject.activeSelf);

        // Calling UpdateArrows afterward must leave the index at 1.
        level.gameManager.UpdateArrows();
        Assert.Equal(1, level.gameManager.arrow.currentTargetNumber);
    }

    [Fact]
    public void ATutorialPointShowsItsObjectsWhileThePlayerIsInsideAndPagesItsText()
    {
        Level level = Started();
        GameObject plain = new GameObject("Plain");
        plain.SetActive(false);
        GameObject tweened = new GameObject("Tweened");
        tweened.SetActive(false);
        tweened.AddComponent<EasyTween>();
        GameObject hidden = new GameObject("Hidden");
        GameObject pointUI = new GameObject("PointUI");
        GameObject text = new GameObject("PointText");
        text.AddComponent<Text>();
        text.transform.parent = pointUI.transform;
        new GameObject("Next").transform.parent = pointUI.transform;
        TriggerActionScriptOld point = new GameObject("Point").AddComponent<TriggerActionScriptOld>();
        point.activatorTags = new List<string> { "Player" };
        point.enableObjects = new[] { plain, tweened };
        point.disableObjects = new[] { hidden };
        point.PointUI = pointUI;
        point.PointText = new[] { "one", "two", "three" };
        Engine.Step(0.02f);

        // Only Player is in activatorTags, so an Enemy collider changes nothing. The trigger
        // methods are public and called directly.
        point.OnTriggerEnter(Tagged("Enemy"));
        Assert.False(plain.activeSelf);
        // While the player is inside, both the plain and the EasyTween object show, the hidden
        // object is off and the player motor's time scale is 0. Leaving turns the shown objects
        // off and the hidden one back on.
        point.OnTriggerEnter(level.player.GetComponent<Collider>());
        Assert.True(plain.activeSelf);
        Assert.True(tweened.activeSelf);
        Assert.False(hidden.activeSelf);
        Assert.Equal(0, level.player.GetComponent<Invector.vThirdPersonMotor>().timeScale);
        point.OnTriggerExit(level.player.GetComponent<Collider>());
        Assert.False(plain.activeSelf);
        Assert.False(tweened.activeSelf);
        Assert.True(hidden.activeSelf);

        // Each UpdatePointText moves to the next of the three texts. Next is shown while a later
        // page remains and hidden on the last page, three.
        point.UpdatePointText();
        Assert.True(pointUI.transform.FindChild("Next").gameObject.activeSelf);
        point.UpdatePointText();
        point.UpdatePointText();
        Assert.Equal("three", TextOf(text));
        Assert.False(pointUI.transform.FindChild("Next").gameObject.activeSelf);
    }

    [Fact]
    public void GraphicsSettingsLoadAndOkAppliesWhileCancelDrops()
    {
        Light light = new GameObject("Directional light").AddComponent<Light>();
        light.shadows = LightShadows.Soft;
        QualitySettings.shadowResolution = ShadowResolution.High;
        GameObject menu = new GameObject("Settings");
        menu.SetActive(false);
        GameSettingsScript settings = menu.AddComponent<GameSettingsScript>();
        settings.shadows = new GameObject("Shadows").AddComponent<Dropdown>();
        settings.shadowQuality = new GameObject("ShadowQuality").AddComponent<Dropdown>();

        // Soft shadows and High resolution open as values 0 and 2. The first pass changes both and
        // cancels, so reopening shows 0 and 2 again. The second pass applies 1 and 3 with OK,
        // which closes the menu and gives no shadows and VeryHigh resolution.
        for (int press = 0; press < 2; press++)
        {
            menu.SetActive(true);
            Assert.Equal(0, settings.shadows.value);
            Assert.Equal(2, settings.shadowQuality.value);
            settings.shadows.value = 1;
            settings.shadowQuality.value = 3;
            if (press == 0)
            {
                settings.CancelButton();
            }
        }
        settings.OKButton();
        Assert.False(menu.activeSelf);
        Assert.Equal(LightShadows.None, light.shadows);
        Assert.Equal(ShadowResolution.VeryHigh, QualitySettings.shadowResolution);
    }

    [Fact]
    public void CoinsAreEarnedAndSpentDownToZeroFromTheSavedBalance()
    {
        // The balance starts from cleared prefs, and a second argument of true spends. Earning 50
        // and spending 30 leaves 20; spending 50 more stops at 0 rather than -30.
        Currency.UpdateCoins(50, false);
        Currency.UpdateCoins(30, true);
        Assert.Equal(20, Currency.GetCoinAmount());
        Currency.UpdateCoins(50, true);
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        // Writing the Coins pref directly changes what GetCoinAmount reads, so the balance lives
        // in PlayerPrefs. Adding 50 to 500 saves 550.
        PlayerPrefs.SetInt("Coins", 500);
        Assert.Equal(500, Currency.GetCoinAmount());
        Currency.UpdateCoins(50, false);
        Assert.Equal(550, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void TheCrossPromoIconPicksAPackageStaysHiddenOfflineAndOpensItsStorePage()
    {
        // The two package ids are separated by an asterisk.
        SelteMex.MelrovikAds.CrossPromoPackages = "com.one*com.two";
        RawImage image = new GameObject("Icon").AddComponent<RawImage>();
        image.enabled = false;
        CrossPromoIcon icon = image.gameObject.AddComponent<CrossPromoIcon>();
        icon.crossPromoIconImage = image;
        Stopwatch clock = Stopwatch.StartNew();
        // Runs the engine in 0.1-second steps with short real sleeps, for up to 20 wall-clock
        // seconds, until the icon logs that there is no internet.
        while (!log.ToString().Contains("Internet Not Available") && clock.Elapsed.TotalSeconds < 20)
        {
            Level.Run(0.1f);
            Thread.Sleep(10);
        }
        Assert.Contains("Internet Not Available", log.ToString());
        Assert.False(image.enabled);
        // The chosen package is read back from the logged icon address. The image stays disabled
        // while offline, and a click logs the store page for that package id.
        string package = log.ToString().Contains("iconng/com.one.png") ? "com.one" : "com.two";
        Assert.Contains("FINAL URL http://cdn.promo-host.example/sdk/unity/gss3D/iconng/" + package + ".png", log.ToString());
        icon.CrossPromoClick();
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=" + package, log.ToString());
    }

    [Fact]
    public void AMenuReplaysItsTweenAtTheEndOfEachEnableFromTheForcedState()
    {
        GameObject panel = new GameObject("Panel");
        panel.SetActive(false);
        GameObject menu = new GameObject("Menu");
        menu.SetActive(false);
        ActivateOnEnable replay = menu.AddComponent<ActivateOnEnable>();
        replay.EasyTweenStart = panel.AddComponent<EasyTween>();
        replay.overrideState = true;

        // On each enable the panel shows only after one step. It is hidden right after the first
        // enable and still active from before on the second.
        for (int shown = 0; shown < 2; shown++)
        {
            menu.SetActive(true);
            Assert.Equal(shown == 1, panel.activeSelf);
            Engine.Step(0.02f);
            Assert.True(panel.activeSelf);
            menu.SetActive(false);
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DisableMeHidesOrDestroysAfterItsTimeCountingAnewOnEachEnable(bool destroy)
    {
        GameObject g = new GameObject("Flash");
        g.SetActive(false);
        DisableMe disable = g.AddComponent<DisableMe>();
        // The one-second timer restarts on each enable. Running 0.6 seconds, re-enabling and
        // running 0.6 more leaves the object active: 1.2 seconds in total, but only 0.6 since the
        // restart. Another 0.5 seconds, 1.1 since the restart, ends it.
        disable.time = 1;
        disable.destroy = destroy;
        g.SetActive(true);
        Level.Run(0.6f);
        g.SetActive(false);
        g.SetActive(true);
        Level.Run(0.6f);
        Assert.True(g.activeSelf);
        Level.Run(0.5f);
        // A destroyed object converts to false, so g && g.activeSelf covers both outcomes, and !g
        // is true only when the object was destroyed.
        Assert.False(g && g.activeSelf);
        Assert.Equal(destroy, !g);
    }

    [Fact]
    public void SceneryMovesAndTurnsByItsRates()
    {
        MoveMe mover = new GameObject("Mover").AddComponent<MoveMe>();
        mover.translate = true;
        mover.translation = new Vector3(0, 0, 2);
        MoveMe turner = new GameObject("Turner").AddComponent<MoveMe>();
        turner.rotate = true;
        turner.rotation = new Vector3(0, 45, 0);
        Rotate_Axis axis = new GameObject("Axis").AddComponent<Rotate_Axis>();
        axis.y = 30;
        Propeller propeller = new GameObject("Propeller").AddComponent<Propeller>();
        // The propeller has a speed from 101 to 109 as soon as it is added. After one second its z
        // angle equals that speed to two decimals.
        Assert.InRange(propeller.RotationSpeed, 101, 109);
        // One second at the given rates moves the mover 2 units along z and turns the turner 45
        // degrees and the axis 30 degrees about y.
        Level.Run(1);
        Assert.Equal(2, mover.transform.position.z, 3);
        Assert.Equal(45, turner.transform.localEulerAngles.y, 3);
        Assert.Equal(30, axis.transform.localEulerAngles.y, 3);
        Assert.Equal(propeller.RotationSpeed, propeller.transform.localEulerAngles.z, 2);

        Time.timeScale = 0.5f;
        Level.Run(1);
        Assert.Equal(2, mover.transform.position.z, 3);
        Assert.Equal(45, turner.transform.localEulerAngles.y, 3);
    }

    [Theory]
    [InlineData(1, -8.2112f, -4.6188f, 8)]
    [InlineData(2, 8.2112f, -4.6188f, 8)]
    [InlineData(3, 1, 2, 3)]
    public void ACornerPropSitsAtTheScreensBottomCornerEightUnitsFromTheCamera(int type, float x, float y, float z)
    {
        GameObject camera = new GameObject("Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        bord prop = At("Prop", new Vector3(1, 2, 3)).AddComponent<bord>();
        prop.type = type;
        // At depth 8 with a 60-degree view, half the view height is 8 × tan 30° ≈ 4.6188, and half
        // the width is 4.6188 × 1280 / 720 ≈ 8.2112. For a camera at the origin facing +z, type 1
        // lands at the bottom-left corner (-8.2112, -4.6188, 8) and type 2 at the bottom-right
        // (8.2112, -4.6188, 8). Type 3 stays at its own (1, 2, 3).
        Engine.Step(0.02f);
        Assert.Equal(x, prop.transform.position.x, 3);
        Assert.Equal(y, prop.transform.position.y, 3);
        Assert.Equal(z, prop.transform.position.z, 3);
    }
}
