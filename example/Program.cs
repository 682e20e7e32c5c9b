/*
 * Drives one scripted session through the game's own components: each Load, Step, Tap or Play
 * advances frames through Host, and Say prints the outcome. Before any load, Scenes.Install hands
 * Host the scene builder. PlayLevel runs the same sequence for the first play and again after the
 * restart button: wait for the level, tap, meet five items, run until death, then take the video
 * reward. The process exits with code 1 when Host.Errors holds any entry.
 */
using System;
using System.Linq;
using AppAdvisory.SharingSystem;
using UnityEngine;

/// <summary>
/// Starts the game as Unity would and plays it as a player would: the main menu, then Level1, a
/// restart and the map. It prints what happens; the saved data is kept for the next start.
/// </summary>
static class Program
{
    static void Main()
    {
        // Install must precede the first Load, so that every scene loaded below is built by
        // Scenes.Build.
        Scenes.Install();
        Scenes.Load("MainMenu2");
        // This extra frame is needed because MainMenuController.Start waits one frame before it
        // writes the Play Games status into signInText.
        Host.Step();
        GameController game = GameController.instance;
        Say($"MainMenu2: {game.coins} coins, {game.lives} lives, Level1 best {game.highScore} m (data in {Application.persistentDataPath})");
        LeaderboardsController.instance.LogInOrLogOutGoogleLeaderboards();
        Say("Play Games: " + MainMenuController.instance.signInText.text + "; the leaderboards:");
        LeaderboardsController.instance.OpenLeaderboards();
        var quality = UnityEngine.Object.FindObjectOfType<ResolutionMenu>();
        quality.SetLowResolution();
        Say("Quality set to Low (" + PlayerPrefs.GetInt("Resolution") + ")");

        Scenes.Load("Level1");
        PlayLevel();
        Say("Restart");
        Scenes.Gameplay.RestartCurrentLevelButton();
        Host.Step();
        PlayLevel();
        Say("Map button");
        Scenes.Gameplay.GoToMapButton();
        Host.Step();
        Say("Scene " + Application.loadedLevelName + "; Play Games now holds:");
        Social.ShowLeaderboardUI();
        Host.Step();
        if (Host.Errors.Count > 0) Environment.Exit(1);
    }

    static void PlayLevel()
    {
        while (!LoadingScreen.instance.levelHasBegan) Host.Step();
        SimplePeopleController runner = Scenes.Runner;
        var ghost = UnityEngine.Object.FindObjectOfType<GhostScript>();
        Say($"{Application.loadedLevelName} loaded at {Screen.width}x{Screen.height} with {Scenes.Gameplay.coinsText.text} coins, " +
            $"Level1 best {GameController.instance.highScore} m: tap to start");
        Host.Tap();
        Scenes.Play(3f);
        Say($"Running: score {runner.score}, speed {runner.speed}, at {runner.MyTransform.position} after {Scenes.Turns} turns; " +
            $"{GameObject.FindGameObjectsWithTag("Tile").Length} tiles out, {Scenes.TilesLeftBehind} left behind");
        foreach (string tag in new[] { "Coin", "PickUpRed", "GoldPot", "Spike", "Shield2" })
        {
            Scenes.Meet(tag);
            Say($"Reached {tag}: {runner.goldCoinCount} coins, {runner.gemCount} gems, health {runner.health}, shield {runner.haveShield}");
        }
        // caught keeps the previous second's pkilled, so the catch is printed only in the second
        // it turns true.
        bool caught = false;
        // The run gets at most 300 one-second slices; it stops early after the slice in which
        // runner.isDead is set.
        for (int second = 0; second < 300 && !runner.isDead; second++)
        {
            Scenes.Play(1f);
            if (ghost.pkilled && !caught) Say($"A zombie caught the police figure at score {runner.score}");
            caught = ghost.pkilled;
            // Prints on every tenth slice: second 9, 19, 29 and so on.
            if (second % 10 == 9) Say($"Score {runner.score}, speed {runner.speed}, health {runner.health}, coins {runner.goldCoinCount}, " +
                $"{Scenes.Turns} turns, {Scenes.TilesLeftBehind} tiles left behind");
        }
        GameController game = GameController.instance;
        Say($"Game over at score {runner.score}: {game.coins} coins banked, {game.lives} lives left, screenshot {VSSHARE.Screenshot?.width}x{VSSHARE.Screenshot?.height}");
        GameplayControllerLanvodex gameplay = Scenes.Gameplay;
        Scenes.Play(7f);
        // When the game has already opened the video offer, that is only reported; otherwise the
        // earn-coins prompt is opened here.
        if (gameplay.playerDiedPanel.activeSelf)
            Say("Asked to watch a video for coins");
        else
        {
            Say($"Game-over screen: {runner.scoreTexts[1].text}, best {runner.scoreTexts[2].text}, {gameplay.PercentSlider.value} % of the level; earn-coins button");
            gameplay.PrompUserToWatchVideo();
        }
        int before = game.coins;
        gameplay.WatchVideoToEarnExtraLives();
        Scenes.Play(10f);
        Say($"Video watched: \"{gameplay.watchVideoText.text}\", coins {before} -> {game.coins}, counter shows {gameplay.coinsText.text}");
    }

    /// <summary>
    /// Time.time is printed with one decimal, so 12.34 shows as "[12.3 s] ".
    /// </summary>
    static void Say(string line) => Console.WriteLine("[" + Time.time.ToString("0.0") + " s] " + line);
}
