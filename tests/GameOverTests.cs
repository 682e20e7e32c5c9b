/*
 * Starts a runner in a level through World's Run, sets its fields directly (health, score,
 * position, coins) and steps the Host so the game's code reacts, then asserts the outcome. The
 * tests cover a health death, which banks coins, spends a life and leads to the zombie; a fall or
 * negative score, which ends the run without it; the last life and doubled coins; the game-over
 * screen with per-level high scores and unlocks; and the scenes that menu buttons load. A case
 * that needs a fresh runner calls Run again.
 */
using System;
using System.Linq;
using AppAdvisory.SharingSystem;
using UnityEngine;
using Xunit;

/// <summary>Death, game over and the game-over screen.</summary>
public class GameOverTests : World
{
    [Fact]
    public void AHealthDeathBanksTheCoinsSpendsALifeAndTurnsTheRunnerZombie()
    {
        SimplePeopleController runner = Run();
        GameController game = GameController.instance;
        runner.goldCoinCount = 7;
        runner.health = 0f;
        Host.Step();
        Assert.True(runner.isDead);
        Assert.False(runner.isPlaying);
        Assert.True(Scenes.Gameplay.becomeZombie);
        Assert.Equal(7, game.coins);
        Assert.Equal(game.startLives - 1, game.lives);
        Assert.Equal(game.lives, PlayerPrefs.GetInt("lives"));
        Assert.NotNull(VSSHARE.Screenshot);
        // Dialog entries 4 to 6 (Skip 4, Take 3): at least one of them must be showing after the
        // death.
        Assert.Contains(runner.Dialog.Skip(4).Take(3), d => d.activeSelf);
        Assert.False(LoadingScreen.instance.levelHasBegan);
        // A tap while dead must not start play again.
        Host.Tap();
        Host.Step();
        Assert.False(runner.isPlaying);
        Transform model = runner.MyTransform.GetChild(0);
        // After 3.5 more seconds the model's first child must be shown, its second hidden, and its
        // Animator in the Zombie_Idle state.
        Host.Run(3.5f);
        Assert.True(model.GetChild(0).gameObject.activeSelf);
        Assert.False(model.GetChild(1).gameObject.activeSelf);
        Assert.True(model.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Zombie_Idle"));
    }

    [Fact]
    public void AFallOrANegativeScoreEndsTheRunWithoutTheZombie()
    {
        SimplePeopleController runner = Run();
        Camera camera = Camera.main;
        // A y of -6 must count as a fall: the step after it sets fallDeath.
        runner.MyTransform.position = new Vector3(0f, -6f, 0f);
        Host.Step();
        Assert.True(runner.fallDeath);
        Assert.True(runner.isDead);
        Assert.False(Scenes.Gameplay.becomeZombie);
        Assert.Null(camera.transform.parent);
        // A fresh runner, so the fall's state does not carry into the negative-score case.
        runner = Run();
        runner.score = -1;
        Host.Step();
        Assert.True(runner.isDead);
        Assert.False(runner.fallDeath);
        Assert.False(Scenes.Gameplay.becomeZombie);
        Assert.True(runner.animator.GetBool("Death_b"));
    }

    [Fact]
    public void TheLastLifeResetsTheLivesAndOwnedDoubleCoinsDoubleTheBank()
    {
        SimplePeopleController runner = Run();
        GameController game = GameController.instance;
        game.lives = 1;
        game.doubleCoins = true;
        runner.goldCoinCount = 6;
        runner.health = 0f;
        Host.Step();
        // The 6 run coins are doubled and bank as 12, and spending the one remaining life puts
        // lives back to startLives instead of zero.
        Assert.Equal(12, game.coins);
        Assert.Equal(game.startLives, game.lives);
    }

    [Fact]
    public void TheGameOverScreenShowsThePercentSavesTheHighScoreUnlocksTheNextLevelAndCountsTheCoinsUp()
    {
        SimplePeopleController runner = Run();
        runner.score = 900;
        runner.goldCoinCount = 20;
        GameplayControllerLanvodex gameplay = GameOver(runner);
        GameController game = GameController.instance;
        Assert.True(runner.gameOverAnimator.gameObject.activeSelf);
        // Run with no scene plays Level1 (the restart test shows it reloads Level1), so its score
        // goes in scoreTexts[1] and the unlock in levelsZenlebex[1]; Level2A uses index 2.
        Assert.Equal(112f, gameplay.PercentSlider.value);
        Assert.Equal("900 m", runner.scoreTexts[1].text);
        Assert.Equal(900, game.highScore);
        Assert.Equal(900, PlayerPrefs.GetInt("highScore"));
        Assert.True(runner.newHighScore.gameObject.activeSelf);
        Assert.True(game.levelsZenlebex[1]);
        Assert.True(gameplay.confetti.activeSelf);
        Assert.True(gameplay.LevelUnlocked.gameObject.activeSelf);
        // The coin text starts at 0 and counts up, reading the full 20 after 2.5 seconds.
        Assert.Equal("0", gameplay.coinsText.text);
        Host.Run(2.5f);
        Assert.Equal("20", gameplay.coinsText.text);
        Assert.Equal(ButtonShareState.isIcon, VSSHARE.GetButtonShareState());
        Assert.True(runner.restartButton.interactable);
    }

    [Fact]
    public void EachLevelKeepsItsOwnHighScoreAndOnlyTheBreakScoreUnlocks()
    {
        SimplePeopleController runner = Run("Level2A");
        GameController game = GameController.instance;
        game.highScore = 500;
        game.highScore2 = 400;
        runner.score = 300;
        GameOver(runner);
        // 300 is below Level 2's 400, so highScore2 stays and the new-high-score object stays
        // hidden.
        Assert.Equal(400, game.highScore2);
        Assert.False(runner.newHighScore.gameObject.activeSelf);
        runner = Run("Level2A");
        runner.score = 700;
        GameOver(runner);
        // 700 beats both stored scores, but only highScore2 takes it and levelsZenlebex[2] stays
        // locked, unlike the 900 in Level1 above.
        Assert.Equal(700, game.highScore2);
        Assert.Equal("700 m", runner.scoreTexts[2].text);
        Assert.Equal(500, game.highScore);
        Assert.False(game.levelsZenlebex[2]);
    }

    [Fact]
    public void TheMenuButtonsLoadTheirScenes()
    {
        Run();
        // Zeroed first so that the assertion shows the restart button puts timeScale back to 1.
        Time.timeScale = 0f;
        Scenes.Gameplay.RestartCurrentLevelButton();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(LoadingScreen.instance.loadingPanel.activeSelf);
        Assert.False(LoadingScreen.instance.levelHasBegan);
        Host.Step();
        Assert.Equal("Level1", Application.loadedLevelName);
        Scenes.Gameplay.GoToMapButton();
        Host.Step();
        Assert.Equal("LevelMenu", Application.loadedLevelName);
        var buttons = new (Action<SimplePeopleController> press, string scene)[]
        {
            (r => r.MainMenu(), "MainMenu2"), (r => r.LevelMenu(), "LevelMenu"), (r => r.CharSelectMenu(), "CharacterSelectMenu"),
            (r => r.CharacterSelectMenu(), "CharacterSelectMenu"), (r => r.GearSelectMenu(), "GearMenu"),
        };
        // Level1 is loaded before each press so every button acts from the gameplay scene's
        // runner; CharSelectMenu and CharacterSelectMenu must both reach CharacterSelectMenu.
        foreach (var button in buttons)
        {
            Scenes.Load("Level1");
            button.press(Scenes.Runner);
            Host.Step();
            Assert.Equal(button.scene, Application.loadedLevelName);
        }
    }
}
