/*
 * Drives mission levels built by MissionTest.Build through their scripts: the bomb keypad, the
 * in-game menu, restart and next through loading, the vehicle ride with its trigger zones, the HUD
 * helpers that follow the player, and the frame-rate check. Each test wires its objects and runs
 * frames so their start-up code runs. It then clicks, touches or sends trigger messages, and
 * asserts on panels, statics, animator states and transforms.
 */
using UnityEngine;
using Xunit;

public class LevelTests : MissionTest
{
    /// <summary>
    /// Bomb is added inactive and wired, and frames are run on each side of switching it on. This
    /// way the bomb becomes active only after its label and panels are set and after the keypad has
    /// had a frame. The tests click the returned keypad's OnClick.
    /// </summary>
    private DefuseBoom BombLevel()
    {
        Build();
        Bomb bomb = Add<Bomb>("Bomb");
        bomb.gameObject.SetActive(false);
        (bomb.lblCode, bomb.bombPanel, bomb.gameControlPanel) = (Add<dfLabel>("Code"), bombPanel, controlPanel);
        DefuseBoom keypad = Add<DefuseBoom>("Keypad");
        (keypad.bombPanel, keypad.gameControlPanel) = (bombPanel, controlPanel);
        FrameLoop.Run();
        bomb.gameObject.SetActive(true);
        FrameLoop.Run();
        return keypad;
    }

    [Fact]
    public void TypingTheCodeDefusesTheBomb()
    {
        DefuseBoom keypad = BombLevel();
        // Bomb.randomString holds the code to type. The test expects six digits shown on the Code
        // label, with the bomb panel up and the control panel down.
        string code = Bomb.randomString;
        Assert.Matches("^[0-9]{6}$", code);
        Assert.Equal((code, true, false), (GameObject.Find("Code").GetComponent<dfLabel>().Text, bombPanel.activeSelf, controlPanel.activeSelf));
        // A shot fired while the bomb panel is up must not count.
        Shoot();
        Assert.Equal(0, info.Shooted);
        // Each digit is a click on a control named "Button " plus the digit, followed by Enter.
        // Afterwards the code is cleared, the panels swap back, and one shot counts with HP still
        // 100.
        foreach (char digit in code) Click(keypad.OnClick, "Button " + digit);
        Click(keypad.OnClick, "Button Enter");
        FrameLoop.Run();
        Assert.Equal((string.Empty, false, true), (Bomb.randomString, bombPanel.activeSelf, controlPanel.activeSelf));
        Shoot();
        Assert.Equal((1, 100), (info.Shooted, info.HP));
    }

    [Theory]
    [InlineData("wrong", 6)]
    [InlineData("short", 5)]
    [InlineData("seventh", 7)]
    public void AWrongShortOrLongCodeSetsTheBombOff(string kind, int digits)
    {
        DefuseBoom keypad = BombLevel();
        // A seventh character, "0", is appended so the long case has a digit to type. For example,
        // code 482913 becomes 4829130. "wrong" changes the first digit to 1, or to 2 if it was 1,
        // giving 1829130, and types six digits. "short" types 48291, and "seventh" types all
        // seven.
        string code = Bomb.randomString + "0";
        if (kind == "wrong") code = (code[0] == '1' ? "2" : "1") + code.Substring(1);
        for (int i = 0; i < digits; i++) Click(keypad.OnClick, "Button " + code[i]);
        // Only six or fewer digits are followed by Enter; the seventh digit on its own must set
        // the bomb off.
        if (digits < 7) Click(keypad.OnClick, "Button Enter");
        Frames(0.1f);
        // Each of the three cases ends the level: HP drops to 0, the code is cleared, Lose plays
        // with the game-over panel shown, and the bomb and control panels both close.
        Assert.Equal((0, string.Empty), (info.HP, Bomb.randomString));
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Lose") && gameOverPanel.activeSelf);
        Assert.Equal((false, false), (bombPanel.activeSelf, controlPanel.activeSelf));
    }

    [Fact]
    public void InGameButtonsPauseResumeAndLeave()
    {
        Build();
        InGameButtonScript menu = Add<InGameButtonScript>("Menu");
        (menu.gameControlPanel, menu.pausePanel, menu.optionPanel) = (controlPanel, pausePanel, optionPanel);
        // On the iPhone platform, pausing is expected to show the ad banner and resuming to hide
        // it.
        Application.platform = RuntimePlatform.IPhonePlayer;
        FrameLoop.Run();
        Click(menu.OnClick, "Button Pause");
        Assert.Equal((true, false, 0f, true), (pausePanel.activeSelf, controlPanel.activeSelf, Time.timeScale, GoogleMobileAdsDemoScript.banner.isShown));
        Click(menu.OnClick, "Button Option");
        Assert.Equal((false, true), (pausePanel.activeSelf, optionPanel.activeSelf));
        Click(menu.OnClick, "Button Resume");
        Assert.Equal((true, 1f, false), (controlPanel.activeSelf, Time.timeScale, GoogleMobileAdsDemoScript.banner.isShown));
        Click(menu.OnClick, "Button Facebook");
        Assert.Contains("facebook.com", Application.openedURL);
        Click(menu.OnClick, "Button Pause");
        // Non-default values are planted before Exit. Leaving must reset the description index to
        // 0 and keep the coins, so re-reading the profile gives back 500.
        LabelDescription.charIndex = 12;
        UserProfile.coin = 500;
        Click(menu.OnClick, "Button Exit");
        FrameLoop.Run();
        Assert.Equal(("ChooseMap", 1f, 0), (Application.loadedLevelName, Time.timeScale, LabelDescription.charIndex));
        UserProfile.Init();
        UserProfile.Load();
        Assert.Equal(500, UserProfile.coin);
    }

    [Fact]
    public void RestartGoesThroughLoadingBackToThisLevel()
    {
        Build();
        Application.loadedLevelName = "Habor";
        // The hook receives each loaded level's name. Adding LoadAsync when Loading comes up lets
        // the second frame run go on to Habor, the level that was current before.
        FrameLoop.levelLoaded = level => { if (level == "Loading") Add<LoadAsync>("Loading"); };
        Click(Add<InGameButtonScript>("Menu").OnClick, "Button GameOver Restart");
        FrameLoop.Run();
        Assert.Equal("Loading", Application.loadedLevelName);
        FrameLoop.Run();
        Assert.Equal("Habor", Application.loadedLevelName);
        // Next, unlike Restart, is expected to reach ChooseMap in one frame run, with no Loading
        // step in between.
        Click(Add<InGameButtonScript>("Menu").OnClick, "Button GameOver Next");
        FrameLoop.Run();
        Assert.Equal("ChooseMap", Application.loadedLevelName);
    }

    [Fact]
    public void TheVehicleRidesSlowsAtZonesAndTheEndZoneWins()
    {
        Build();
        GameObject car = Go("Movements");
        // This sphere collider is what the zones' OnTriggerEnter receives below.
        Collider(car, 1);
        car.AddComponent<MovementLongMap>();
        CarControl wheels = car.AddComponent<CarControl>();
        (wheels.banh1, wheels.banh2) = (Go("Wheel 1", car.transform).transform, Go("Wheel 2", car.transform).transform);
        GameObject spawnA = Go("Spawn A"), spawnB = Go("Spawn B");
        spawnB.SetActive(false);
        LongMapTriggerControl zone = Add<LongMapTriggerControl>("Zone 1");
        (zone.spawns, zone.enableSpawns) = (new[] { spawnA }, new[] { spawnB });
        LongMapTriggerControl end = Add<LongMapTriggerControl>("Disable Zone endmap");
        (end.spawns, end.enableSpawns) = (new GameObject[0], new GameObject[0]);
        // After one second of 0.02 s frames, which is 50 frames at the reset speed of 0.1, the car
        // is expected at x = 50 × 0.1 = 5, and the wheels have turned.
        Frames(1);
        Assert.Equal(5, car.transform.position.x, 2);
        Assert.NotEqual(0, wheels.banh1.localEulerAngles.y);
        // Trigger entry is sent as a message rather than through physics. Entering Zone 1 drops
        // the speed to 0.008, parents the main camera to the car, hides spawns and shows
        // enableSpawns.
        zone.gameObject.SendMessage("OnTriggerEnter", car.GetComponent<SphereCollider>());
        Assert.Equal((0.008f, car.transform, false, true), (MovementLongMap.speed, mainCam.transform.parent, spawnA.activeSelf, spawnB.activeSelf));
        float camX = mainCam.transform.position.x;
        Frames(1);
        // With the camera riding on the car, one more second moves it 50 × 0.008 = 0.4 along x.
        Assert.Equal(camX + 0.4f, mainCam.transform.position.x, 3);
        // The zone named with "endmap" stops the car: speed becomes 0, the player wins, and the
        // wheel angle stays unchanged over the next 0.1 s.
        end.gameObject.SendMessage("OnTriggerEnter", car.GetComponent<SphereCollider>());
        float angle = wheels.banh1.localEulerAngles.y;
        Frames(0.1f);
        Assert.Equal((0f, true, angle), (MovementLongMap.speed, PlayerInfo.isWon, wheels.banh1.localEulerAngles.y));
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Win") && gameOverPanel.activeSelf);
    }

    [Fact]
    public void HudHelpersFollowThePlayer()
    {
        // This is set before Build, so the sound track controller added later puts 0.4 on the
        // camera's AudioSource.
        GameSetting.musicVol = 0.4f;
        Build();
        ToogleSwitchGun toggle = Add<ToogleSwitchGun>("Switch");
        toggle.gameObject.AddComponent<dfButton>();
        GameObject spot = Go("Spot Light", null, 0, 5, 0);
        spot.AddComponent<SpotLightRandom>();
        player.AddComponent<PlayerControlScript>();
        AudioSource music = mainCam.audio;
        mainCam.AddComponent<GameSoundTrackController>();
        FrameLoop.Run();
        Assert.Equal(("gun1", 0.4f, true), (toggle.GetComponent<dfButton>().BackgroundSprite, music.volume, music.isPlaying));
        // The spot light is expected to aim from its own place at (0, 5, 0) toward a point 30
        // ahead at camera height 1.5. Only the y of the direction is compared, to two places.
        Assert.Equal(spot.transform.forward.y, (new Vector3(0, 1.5f, 30) - new Vector3(0, 5, 0)).normalized.y, 2);
        // A 100-pixel swipe to the right turns the zoom camera. The player's yaw must follow it to
        // three places, and the light swings toward positive x.
        Swipe(100, 0);
        FrameLoop.Run();
        Assert.Equal(zoomCam.transform.eulerAngles.y, player.transform.eulerAngles.y, 3);
        Assert.True(player.transform.eulerAngles.y > 5);
        Assert.True(spot.transform.forward.x > 0);
        // A tap at (600, 50) is expected to switch the gun, changing the sprite from gun1 to
        // shotgun1.
        Touch(600, 50);
        FrameLoop.Run();
        Assert.Equal("shotgun1", toggle.GetComponent<dfButton>().BackgroundSprite);
    }

    [Fact]
    public void SlowFramesSwitchTheImageEffectOff()
    {
        HUDFPS hud = Add<HUDFPS>("Camera");
        ColorCorrectionCurves effect = hud.gameObject.AddComponent<ColorCorrectionCurves>();
        // Twenty frames of 0.05 s, a rate of 20 per second, leave both components on. Six frames
        // of 0.1 s, a rate of 10 per second, must switch off both the image effect and the
        // counter.
        Frames(1, 0.05f);
        Assert.True(effect.enabled && hud.enabled);
        Frames(0.6f, 0.1f);
        Assert.False(effect.enabled || hud.enabled);
    }
}
