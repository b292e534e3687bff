/*
 * Tests the menu-side screens one script at a time: the start screen's routing, the options panel,
 * the map menu and back button, the weapon and character shops, the story, the loading screen and
 * the pause panel's texts. Each test adds a script with the controls it expects and runs a frame
 * so its start-up code runs. It then clicks by control name and checks labels, panels, saved
 * settings and the loaded level. Saved values are checked by calling Init and then Load, so what
 * is read back comes from PlayerPrefs rather than from the statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    private static void RunUntilLoaded(string level)
    {
        // This runs at most 200 frames and stops as soon as the level is loaded; the assert then
        // fails if 200 frames were not enough.
        for (int i = 0; i < 200 && Application.loadedLevelName != level; i++) FrameLoop.Run();
        Assert.Equal(level, Application.loadedLevelName);
    }

    [Fact]
    public void StartSetsTheScreenAndTakesANewPlayerToTheStory()
    {
        Add<RootStartScript>("Root");
        FrameLoop.Run();
        // One frame is enough to set the screen to 800×480, full screen and never sleeping. A new
        // profile then leads to Story, still in English.
        Assert.Equal((800, 480, true, SleepTimeout.NeverSleep), (Screen.width, Screen.height, Screen.fullScreen, Screen.sleepTimeout));
        RunUntilLoaded("Story");
        Assert.True(Language.isEnglish);
    }

    [Fact]
    public void StartTakesAReturningPlayerToChooseMapInTheSavedLanguage()
    {
        // The values are saved as 0 and re-read through Init. The start screen therefore sees a
        // returning player with Vietnamese chosen, and the pause text must be the Vietnamese one.
        GameSetting.isEnglish = 0;
        GameSetting.SaveAll();
        UserProfile.isFirstTime = 0;
        UserProfile.SaveAll();
        GameSetting.Init();
        UserProfile.Init();
        Add<RootStartScript>("Root");
        RunUntilLoaded("ChooseMap");
        Assert.False(Language.isEnglish);
        Assert.Equal("TẠM DỪNG", Language.PAUSE);
    }

    /// <summary>
    /// Builds an options panel with three scripts on one object. ButtonTextChange's label is the
    /// same OnOff label that ChangeLanguage writes, and OptionButtonClick's bars are
    /// ChangeLanguage's music, sound and sensitivity bars.
    /// </summary>
    private ChangeLanguage Options()
    {
        GameObject g = Go("Options Panel");
        ChangeLanguage c = g.AddComponent<ChangeLanguage>();
        (c.lblMusic, c.lblSound, c.lblSens, c.lblVibrate, c.lblOnOff) = (Add<dfLabel>("Music"), Add<dfLabel>("Sound"), Add<dfLabel>("Sens"), Add<dfLabel>("Vibrate"), Add<dfLabel>("OnOff"));
        (c.btnMore, c.btnAbout, c.btnDone, c.btnVietNam, c.btnEnglish) = (Add<dfButton>("More"), Add<dfButton>("About"), Add<dfButton>("Done"), Add<dfButton>("Vn"), Add<dfButton>("En"));
        (c.music, c.sound, c.sens) = (Add<dfProgressBar>("MusicBar"), Add<dfProgressBar>("SoundBar"), Add<dfProgressBar>("SensBar"));
        ButtonTextChange v = g.AddComponent<ButtonTextChange>();
        (v.btnNext, v.btnPrev, v.lbl) = (Add<dfButton>("Next"), Add<dfButton>("Prev"), c.lblOnOff);
        OptionButtonClick o = g.AddComponent<OptionButtonClick>();
        (o.soundPrgs, o.musicPrgs, o.sensPrgs) = (c.sound, c.music, c.sens);
        (o.optionPanel, o.pausePanel) = (g, Go("Pause Panel"));
        o.pausePanel.SetActive(false);
        Go("Main Camera").AddComponent<AudioSource>().gameObject.tag = "MainCamera";
        return c;
    }

    [Fact]
    public void OptionsShowSwitchAndSaveTheSettings()
    {
        Application.loadedLevelName = "Options";
        GameSetting.musicVol = 0.3f;
        ChangeLanguage c = Options();
        FrameLoop.Run();
        // On start the music bar shows the saved 0.3, the texts are in English, vibration reads
        // ON, and the English button is disabled because English is the current language.
        Assert.Equal((0.3f, "MUSIC", "ON", false), (c.music.Value, c.lblMusic.Text, c.lblOnOff.Text, c.btnEnglish.IsEnabled));
        Click(c.OnClick, "Button Vn");
        Assert.Equal(("NHẠC", "BẬT", "XONG"), (c.lblMusic.Text, c.lblOnOff.Text, c.btnDone.Text));
        ButtonTextChange v = c.GetComponent<ButtonTextChange>();
        // Next on the vibration switch sets it to TẮT. Switching to English afterwards keeps the
        // switch off and only changes its word to OFF.
        Click(v.OnClick, "Button Next");
        Assert.Equal("TẮT", c.lblOnOff.Text);
        Click(c.OnClick1, "Button En");
        Assert.Equal("OFF", c.lblOnOff.Text);
        Click(c.OnClick, "Button Vn");
        // The bar is moved to 0.7 by hand. Done must copy that value to the camera's volume and
        // save it, together with Vietnamese (isEnglish 0) and vibration off (vibrate 0).
        c.music.Value = 0.7f;
        OptionButtonClick o = c.GetComponent<OptionButtonClick>();
        Click(o.OnClick, "Button Done");
        Assert.Equal(0.7f, GameObject.FindGameObjectWithTag("MainCamera").audio.volume);
        GameSetting.Init();
        GameSetting.Load();
        Assert.Equal((0, 0, 0.7f), (GameSetting.isEnglish, GameSetting.vibrate, GameSetting.musicVol));
        // In the Options level, Done is expected to go on to ChooseMap.
        RunUntilLoaded("ChooseMap");
        Click(o.OnClick, "Button Facebook");
        Assert.Contains("facebook.com", Application.openedURL);
        Click(o.OnClick, "Button More");
        Assert.Equal("http://moregames.example/", Application.openedURL);
    }

    [Fact]
    public void OptionsKeepVibrationSavedOffAndReturnToThePausePanelInAGame()
    {
        // In a game level (Habor), Done returns to the pause panel instead: the pause panel is
        // shown and the options panel hidden.
        Application.loadedLevelName = "Habor";
        GameSetting.vibrate = 0;
        ChangeLanguage c = Options();
        FrameLoop.Run();
        Assert.Equal("OFF", c.lblOnOff.Text);
        OptionButtonClick o = c.GetComponent<OptionButtonClick>();
        Click(o.OnClick, "Button Done");
        // A saved 0 shows OFF at start and stays 0 after Done. Prev then flips it, and the next
        // Done saves 1.
        Assert.Equal(0, GameSetting.vibrate);
        Assert.True(o.pausePanel.activeSelf);
        Assert.False(c.gameObject.activeSelf);
        Click(c.GetComponent<ButtonTextChange>().OnClick1, "Button Prev");
        Click(o.OnClick, "Button Done");
        Assert.Equal(1, GameSetting.vibrate);
    }

    [Fact]
    public void MenuButtonsSwapPanelsAndGoToOptions()
    {
        Application.loadedLevelName = "ChooseMap";
        WeaponShopButtonClick w = Add<WeaponShopButtonClick>("Menu");
        (w.achievementScene, w.chooseMapScene, w.weaponShopScene) = (Go("Achievement"), Go("Map"), Go("Shop"));
        // Achievement shows its panel and hides the map and shop panels.
        Click(w.OnClick, "Button Achievement");
        Assert.Equal((true, false, false), (w.achievementScene.activeSelf, w.chooseMapScene.activeSelf, w.weaponShopScene.activeSelf));
        BackButtonProcessing back = w.gameObject.AddComponent<BackButtonProcessing>();
        (back.confirmPanel, back.chooseMapScene, back.achievementScene, back.weaponShopScene) = (Go("Quit"), w.chooseMapScene, w.achievementScene, w.weaponShopScene);
        // The three Escapes in ChooseMap do three things. The first leaves Achievement for the map
        // without a quit prompt, the second opens the confirm panel, and the third closes it.
        Escape();
        FrameLoop.Run();
        Assert.Equal((false, true, false), (w.achievementScene.activeSelf, w.chooseMapScene.activeSelf, back.confirmPanel.activeSelf));
        Escape();
        FrameLoop.Run();
        Assert.True(back.confirmPanel.activeSelf);
        Escape();
        FrameLoop.Run();
        Assert.False(back.confirmPanel.activeSelf);
        // Mission brings the map panel back, and Setting loads the Options level.
        Click(w.OnClick, "Button Mission");
        Assert.Equal((false, true), (w.achievementScene.activeSelf, w.chooseMapScene.activeSelf));
        Click(w.OnClick, "Button Setting");
        RunUntilLoaded("Options");
    }

    [Fact]
    public void BackInAnotherLevelGoesToChooseMapAndHidesTheBannerOnAndroid()
    {
        Application.loadedLevelName = "Options";
        Application.platform = RuntimePlatform.Android;
        // Outside ChooseMap on Android, Escape hides the shown banner and heads to ChooseMap.
        GoogleMobileAdsDemoScript.ShowBanner();
        Add<BackButtonProcessing>("Back");
        Escape();
        FrameLoop.Run();
        Assert.False(GoogleMobileAdsDemoScript.banner.isShown);
        RunUntilLoaded("ChooseMap");
    }

    [Fact]
    public void WeaponShopShowsTextsCoinsAndChosenGuns()
    {
        Language.ChangeLangToVn();
        UserProfile.coin = 1234567;
        UserProfile.currentPrigun = 2;
        InWeaponShopLabel l = Add<InWeaponShopLabel>("Shop");
        // Every public field of the label script is filled by reflection, each with a new object
        // named after its field. Button-typed fields get a dfButton and all others a dfLabel, so
        // new fields are covered without listing them.
        foreach (var f in typeof(InWeaponShopLabel).GetFields())
            f.SetValue(l, f.FieldType == typeof(dfButton) ? Add<dfButton>(f.Name) : Add<dfLabel>(f.Name));
        l.gameObject.AddComponent<WeaponShopSendAnalytics>();
        SelfEnableGun s = l.gameObject.AddComponent<SelfEnableGun>();
        s.priGun = Enumerable.Range(0, 9).Select(i => Go("Pri " + i)).ToArray();
        s.subGun = Enumerable.Range(0, 6).Select(i => Go("Sub " + i)).ToArray();
        ShowInfo info = l.gameObject.AddComponent<ShowInfo>();
        (info.df, info.df1, info.df2) = (Add<dfTweenVector3>("T0"), Add<dfTweenVector3>("T1"), Add<dfTweenVector3>("T2"));
        FrameLoop.Run();
        // The texts are in Vietnamese, and coins are printed with dots between thousands: 1234567
        // becomes 1.234.567, while 999 has no dot.
        Assert.Equal(("NHIỆM VỤ", "BẠN KHÔNG ĐỦ TIỀN", "1.234.567"), (l.btnMission.Text, l.lblErrDes.Text, l.btnMoney.Text));
        // Exactly one analytics screen is sent on start.
        Assert.Equal(new[] { "WeaponShop Screen" }, GoogleAnalytics.screens);
        // With currentPrigun 2, only Pri 2 and Sub 0 are on, out of nine primary and six sub guns.
        Assert.Equal(new[] { "Pri 2", "Sub 0" }, s.priGun.Concat(s.subGun).Where(g => g.activeSelf).Select(g => g.name));
        UserProfile.coin = 999;
        FrameLoop.Run();
        Assert.Equal("999", l.btnMoney.Text);
        Click(info.OnClick, "Button Info");
        // Info starts all three tweens, and Close stops them all.
        Assert.True(info.df.IsPlaying && info.df1.IsPlaying && info.df2.IsPlaying);
        Click(info.OnClick1, "Button Close");
        Assert.False(info.df.IsPlaying || info.df1.IsPlaying || info.df2.IsPlaying);
    }

    /// <summary>
    /// The five character objects start hidden. The buy object carries both BuyCharacterScript and
    /// the dfButton whose text shows the price, and the error panel starts hidden.
    /// </summary>
    private ShopChooseCharacter CharacterShop(out BuyCharacterScript buy)
    {
        ShopChooseCharacter shop = Add<ShopChooseCharacter>("Characters");
        shop.chars = Enumerable.Range(0, 5).Select(i => Go("Char " + i)).ToArray();
        foreach (GameObject c in shop.chars) c.SetActive(false);
        (shop.lblName, shop.lblSkill) = (Add<dfLabel>("Name"), Add<dfLabel>("Skill"));
        buy = Add<BuyCharacterScript>("Buy");
        buy.gameObject.AddComponent<dfButton>();
        shop.buttonBuyChar = buy.gameObject;
        (buy.panelError, buy.money, buy.error) = (Go("Error"), Add<dfButton>("Money"), Add<dfLabel>("ErrorText"));
        buy.panelError.SetActive(false);
        return shop;
    }

    [Fact]
    public void CharacterShopBrowsesAndBuys()
    {
        UserProfile.coin = 4000;
        // This marks index 2 as owned before the shop starts.
        UserProfile.playerChar[2] = 1;
        ShopChooseCharacter shop = CharacterShop(out BuyCharacterScript buy);
        FrameLoop.Run();
        // Index 0 is CS-141 with 100 HP. Prev at the first index stays at 0 rather than wrapping.
        Assert.Equal(("CS-141", "100 HP"), (shop.lblName.Text, shop.lblSkill.Text));
        Click(shop.OnClick, "Button Prev");
        Assert.Equal(0, ShopChooseCharacter.index);
        // Three Nexts reach index 3, SEAL, priced at 8000. Two Prevs go back to index 1, SWAT,
        // whose buy button is shown priced at 3000.
        for (int i = 0; i < 3; i++) Click(shop.OnClick, "Button Next");
        FrameLoop.Run();
        Assert.Equal(("SEAL", "8000"), (shop.lblName.Text, buy.GetComponent<dfButton>().Text));
        Click(shop.OnClick, "Button Prev");
        Click(shop.OnClick, "Button Prev");
        Assert.Equal(("SWAT", true), (shop.lblName.Text, buy.gameObject.activeSelf));
        FrameLoop.Run();
        Assert.Equal("3000", buy.GetComponent<dfButton>().Text);
        // Buying SWAT leaves 4000 − 3000 = 1000 coins, shown as 1.000. It marks index 1 as owned
        // and current, hides the buy button, and adds an analytics screen.
        Click(buy.OnClick, "Buy");
        Assert.Equal((1000, 1, 1, "1.000", false), (UserProfile.coin, UserProfile.playerChar[1], UserProfile.currentChar, buy.money.Text, buy.gameObject.activeSelf));
        Assert.Equal("Buy SWAT", GoogleAnalytics.screens.Last());
        // Next to the already owned index 2 makes it the current character without a purchase. The
        // re-read profile keeps 2 as current, 1000 coins and the owned flag.
        Click(shop.OnClick, "Button Next");
        Assert.Equal((2, "110 HP + RELOAD FASTER"), (UserProfile.currentChar, shop.lblSkill.Text));
        UserProfile.Init();
        UserProfile.Load();
        Assert.Equal((2, 1000, 1), (UserProfile.currentChar, UserProfile.coin, UserProfile.playerChar[1]));
        // Starting from index 2, three Nexts stop at the last index, 4, rather than going on to 5.
        Click(shop.OnClick, "Button Next");
        Click(shop.OnClick, "Button Next");
        Click(shop.OnClick, "Button Next");
        Assert.Equal((4, "GHOST"), (ShopChooseCharacter.index, shop.lblName.Text));
    }

    [Fact]
    public void CharacterShopRefusesWithTooFewCoins()
    {
        // Both the flag and the texts are switched to Vietnamese. 2999 coins is one short of the
        // 3000 price at index 1.
        Language.isEnglish = false;
        Language.ChangeLangToVn();
        UserProfile.coin = 2999;
        ShopChooseCharacter shop = CharacterShop(out BuyCharacterScript buy);
        FrameLoop.Run();
        Click(shop.OnClick, "Button Next");
        FrameLoop.Run();
        Assert.Equal("110 MÁU", shop.lblSkill.Text);
        Click(buy.OnClick, "Buy");
        // The refusal changes nothing in the profile. It shows the error panel with the same text
        // as the weapon shop's error label.
        Assert.Equal((2999, 0, 0, true, "BẠN KHÔNG ĐỦ TIỀN"), (UserProfile.coin, UserProfile.playerChar[1], UserProfile.currentChar, buy.panelError.activeSelf, buy.error.Text));
    }

    [Fact]
    public void StoryEndsOnceForGood()
    {
        Application.loadedLevelName = "Story";
        Add<StoryScript>("Story");
        // goTo is set by hand. Over four seconds exactly one level load must happen, to ChooseMap,
        // and isFirstTime must be saved as 0.
        StoryScript.goTo = true;
        int loads = 0;
        FrameLoop.levelLoaded = level => loads++;
        Frames(4);
        Assert.Equal(("ChooseMap", 1), (Application.loadedLevelName, loads));
        UserProfile.Init();
        UserProfile.Load();
        Assert.Equal(0, UserProfile.isFirstTime);
        // A new start then makes one more load, to ChooseMap rather than Story, so the story plays
        // only the first time.
        Add<RootStartScript>("Root");
        Frames(1);
        Assert.Equal(2, loads);
        Assert.Equal("ChooseMap", Application.loadedLevelName);
    }

    [Fact]
    public void LoadingLoadsTheNamedLevelAndTheDescriptionTypesOut()
    {
        // The level is loaded by name, not by id.
        LoadAsync.levelName = "Habor";
        LoadAsync.isLoadById = false;
        Add<LoadAsync>("Loading");
        dfLabel label = Add<dfLabel>("Description");
        label.Text = "Go";
        label.gameObject.AddComponent<LabelDescription>();
        FrameLoop.Run();
        // One frame loads Habor and shows only the first character of the description, which moves
        // charIndex to 1.
        Assert.Equal(("Habor", "G", 1), (Application.loadedLevelName, label.Text, LabelDescription.charIndex));
    }

    [Fact]
    public void PausePanelFollowsTheLanguage()
    {
        PausePanelLanguage p = Add<PausePanelLanguage>("Pause");
        (p.btnResume, p.btnOption, p.btnExit, p.pnlPause) = (Add<dfButton>("Resume"), Add<dfButton>("Option"), Add<dfButton>("Exit"), Add<dfLabel>("Title"));
        FrameLoop.Run();
        Assert.Equal(("CONTINUE", "PAUSE"), (p.btnResume.Text, p.pnlPause.Text));
        // A language change made after start is picked up on the next frame.
        Language.ChangeLangToVn();
        FrameLoop.Run();
        Assert.Equal(("TIẾP TỤC", "TÙY CHỌN", "THOÁT"), (p.btnResume.Text, p.btnOption.Text, p.btnExit.Text));
    }
}
