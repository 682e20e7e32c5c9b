/*
 * Drives the main menu and its services through the scenes built by World, then checks the Play
 * Games platform's recorded scores, PlayerPrefs, the screen, the share window and the store. Each
 * test starts from a fresh engine, so PlayerPrefs and singletons such as GameController.instance
 * hold only what the test itself sets. The sign-in test depends on call order: scores are set
 * before signing in, and later scene loads report them again only while still signed in.
 */
using System;
using AppAdvisory.SharingSystem;
using GooglePlayGames;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>Leaderboards, quality, sharing, the store and the saved data.</summary>
public class MenuTests : World
{
    /// <summary>
    /// Loads the main menu scene and runs two frames so its scripts have started before a test
    /// reads GameController.instance or the menu's text.
    /// </summary>
    static void MainMenu()
    {
        Scenes.Load("MainMenu2");
        Host.Step(2);
    }

    [Fact]
    public void SigningInReportsTheLevelBestsAndUnlocksWholeAchievementGroupsWhenAMenuLoads()
    {
        MainMenu();
        GameController game = GameController.instance;
        game.highScore = 120;
        game.highScore3 = 300;
        // The test expects index 9, the tenth level, to complete the ten-levels achievement at 100
        // percent.
        game.levelsZenlebex[9] = true;
        for (int i = 0; i < 19; i++) game.collectedItems[i] = true;
        LeaderboardsController boards = LeaderboardsController.instance;
        // The first call signs in; the same method called again later signs out.
        boards.LogInOrLogOutGoogleLeaderboards();
        Assert.True(boards.GPSignIn);
        Assert.Equal("Signed In", MainMenuController.instance.signInText.text);
        PlayGamesPlatform play = PlayGamesPlatform.Instance;
        Assert.Equal(120, play.BestScores["LEADERBOARD_ID_L1_SCORE"]);
        Assert.Equal(300, play.BestScores["LEADERBOARD_ID_L3_SCORE"]);
        Assert.Equal(100.0, play.Achievements["ACHIEVEMENT_ID_UNLOCKED_10_LEVELS"]);
        Assert.Equal("10001000", PlayerPrefs.GetString("achievements"));
        game.highScore2 = 50;
        // Loading the level menu while signed in reports the bests again, so the new L2 best of 50
        // reaches the platform.
        Scenes.Load("LevelMenu");
        Assert.Equal(50, play.BestScores["LEADERBOARD_ID_L2_SCORE"]);
        MainMenu();
        Assert.Equal("Signed In", MainMenuController.instance.signInText.text);
        LeaderboardsController.instance.LogInOrLogOutGoogleLeaderboards();
        Assert.False(boards.GPSignIn);
        Assert.Equal("Signed Out", MainMenuController.instance.signInText.text);
        // After signing out, a higher L1 score is not reported, so the recorded best stays 120.
        game.highScore = 999;
        Scenes.Load("LevelMenu");
        Assert.Equal(120, play.BestScores["LEADERBOARD_ID_L1_SCORE"]);
    }

    [Fact]
    public void QualityIsSavedByTheMenuAndAppliedByEachSceneAndTheTrail()
    {
        MainMenu();
        // On a first run the menu saves a default quality of 720 and a native width of 1920.
        Assert.Equal(720, PlayerPrefs.GetInt("Resolution"));
        Assert.Equal(1920f, PlayerPrefs.GetFloat("NativeWidth"));
        UnityEngine.Object.FindObjectOfType<ResolutionMenu>().SetLowResolution();
        SimplePeopleController runner = Run();
        // Low quality renders at 640 by 360, yet the camera keeps the 1920 by 1080 aspect.
        Assert.Equal((640, 360), (Screen.width, Screen.height));
        Assert.Equal(1920f / 1080f, Camera.main.aspect, 4);
        Touch(runner, Thing("Accelerator2"));
        Host.Run(1.2f);
        // The dash trail spawns fewer copies at low quality; the full-quality test in RunTests
        // expects more than 30 after 1.6 seconds.
        Assert.InRange(Used(SuperchargedPoolerScript.current), 17, 19);
        // Each case saves a quality, builds a camera with one resolution script and checks the
        // width it applies; for example a saved 360 with SetResolution720 gives a width of 1280.
        foreach (var (quality, script, width) in new[] { (450, typeof(SetResolution), 800), (720, typeof(SetResolutionL3), 800), (360, typeof(SetResolution720), 1280) })
        {
            PlayerPrefs.SetInt("Resolution", quality);
            Host.Build(() =>
            {
                GameObject camera = Scenes.Make("Camera");
                Scenes.Set(camera.AddComponent(script), "cam", camera.AddComponent<Camera>());
            });
            Host.Step();
            Assert.Equal(width, Screen.width);
        }
    }

    [Fact]
    public void AScreenshotOpensTheShareWindowAndTheIconIsHiddenAfterwards()
    {
        MainMenu();
        ScreenShotController share = null;
        Host.Build(() => share = Scenes.Make("Share").AddComponent<ScreenShotController>());
        // The capture is taken at the current screen size.
        share.TakeScreenShot();
        Assert.Equal((Screen.width, Screen.height), (VSSHARE.Screenshot.width, VSSHARE.Screenshot.height));
        // The test expects the icon state by 0.55 seconds and the share window by 1.05 seconds.
        Host.Run(0.55f);
        Assert.Equal(ButtonShareState.isIcon, VSSHARE.GetButtonShareState());
        Host.Run(0.5f);
        Assert.Equal(ButtonShareState.isShareWindows, VSSHARE.GetButtonShareState());
        Host.Run(0.5f);
        // Clicking the icon while the share window is open closes it after one frame.
        VSSHARE.DOOnclickedOnIconScreenshot();
        Host.Step();
        Assert.Equal(ButtonShareState.isClosed, VSSHARE.GetButtonShareState());
        // Opening the big screenshot puts the share button back into its icon state.
        share.OpenBigScreenShot();
        Assert.Equal(ButtonShareState.isIcon, VSSHARE.GetButtonShareState());
    }

    [Fact]
    public void OnlyAPaidPurchaseCreditsItsCoinsOrDoubleCoins()
    {
        MainMenu();
        GameController game = GameController.instance;
        // Without PayNextPurchase the purchase is not paid, so nothing is credited.
        StoreInventory.BuyItem(ItemsForPurchase.CHEST_OF_COINS);
        Assert.Equal(0, game.coins);
        Market.PayNextPurchase();
        StoreInventory.BuyItem(ItemsForPurchase.CHEST_OF_COINS);
        // A paid chest credits 45000 coins and saves them to PlayerPrefs at once.
        Assert.Equal(45000, game.coins);
        Assert.Equal(45000, PlayerPrefs.GetInt("coins"));
        Market.PayNextPurchase();
        StoreInventory.BuyItem(ItemsForPurchase.DOUBLE_COINS);
        Assert.True(game.doubleCoins);
        Market.PayNextPurchase();
        // Removing ads only adds to the store balance and leaves the coins as they were.
        StoreInventory.BuyItem(ItemsForPurchase.REMOVE_ADS);
        Assert.Equal(45000, game.coins);
        Assert.Equal(1, StoreInventory.GetItemBalance(ItemsForPurchase.REMOVE_ADS));
    }

    [Fact]
    public void TheFirstRunStartsFromDefaultsAndTheSavedDataOutlastsARestart()
    {
        MainMenu();
        GameController game = GameController.instance;
        // On a first run the first level and first player are unlocked and sound effects are on.
        Assert.True(game.levelsZenlebex[0] && game.playersZenlebex[0] && game.isSoundEffectOn);
        Assert.False(game.levelsZenlebex[1]);
        Assert.Equal(game.startLives, game.lives);
        Assert.Equal((40, 40, 8, 30, 7), (game.levelsZenlebex.Length, game.collectedItems.Length, game.achievements.Length,
            game.playersZenlebex.Length, game.weaponsZenlebex.Length));
        game.coins = 321;
        game.highScore4 = 77;
        game.weaponsZenlebex[6] = true;
        game.isSoundEffectOn = false;
        game.Save();
        // World.Dispose copies the errors before it resets the host, so they are checked here,
        // before the restart below.
        Assert.Empty(Host.Errors);
        // Resetting the host and loading the menu again is the restart; only what Save wrote
        // should come back.
        Host.Reset();
        MainMenu();
        game = GameController.instance;
        Assert.Equal((321, 77), (game.coins, game.highScore4));
        Assert.True(game.weaponsZenlebex[6]);
        Assert.False(game.isSoundEffectOn);
    }
}
