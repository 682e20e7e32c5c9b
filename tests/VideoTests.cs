/*
 * Ends a run with GameOver and drives the rewarded-video buttons of GameplayControllerLanvodex
 * through Advertisement, whose ViewerResult and VideoSeconds set how each video ends and how long
 * it plays. The reward depends on which prompt or button last asked for a video: the same
 * VideoWatchedGivePlayerLives call pays coins after one and unlocks a character after
 * PrompUserToWatchVideoForChar. ViewerResult is static and outlives a test, so the test that
 * changes it restores it in finally.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Rewarded videos.</summary>
public class VideoTests : World
{
    [Fact]
    public void TheEarnCoinsButtonsVideoPaysCoinsOnceUnityAdsReportsItWatched()
    {
        GameplayControllerLanvodex gameplay = GameOver(Run());
        GameController game = GameController.instance;
        int coins = game.coins;
        gameplay.PrompUserToWatchVideo();
        Assert.True(gameplay.playerDiedPanel.activeSelf);
        // Coins are paid only once the video has played, not when it is asked for.
        gameplay.WatchVideoToEarnExtraLives();
        Host.Step();
        Assert.Equal(coins, game.coins);
        // After the video and about two more seconds, the reward is one of 300, 400, 500 or 600,
        // shown in the text and saved.
        Host.Run(Advertisement.VideoSeconds + 2.1f);
        int reward = game.coins - coins;
        Assert.Contains(reward, new[] { 300, 400, 500, 600 });
        Assert.Equal("You Have Earned " + reward + " Coins!", gameplay.watchVideoText.text);
        Assert.Equal(game.coins, PlayerPrefs.GetInt("coins"));
        // The panel closes 2.5 seconds later and the game-over screen shows.
        Host.Run(2.5f);
        Assert.False(gameplay.playerDiedPanel.activeSelf);
        Assert.True(gameplay.gameOverAnimator.gameObject.activeSelf);
    }

    [Fact]
    public void TheRewardFollowsTheButtonThatAskedForTheVideo()
    {
        GameplayControllerLanvodex gameplay = GameOver(Run());
        GameController game = GameController.instance;
        // Seed makes the next Range(0, 5) draw 3, and the test expects a reward of 500 from it.
        Seed(() => UnityEngine.Random.Range(0, 5) == 3);
        // Called directly with no prompt first, the callback pays coins.
        gameplay.VideoWatchedGivePlayerLives();
        Assert.Equal(500, game.coins);
        Assert.Equal("Thank You For Watching!", gameplay.watchVideoText.text);
        int lives = game.lives;
        gameplay.OpenLivesRewardPanel();
        Assert.True(gameplay.earnLivesPanel.activeSelf);
        Assert.Equal("Buy 30 Lives", ShopLivesController.instance.buyLivesText.text);
        gameplay.WatchVideoToEarnExtraLives2();
        Host.Run(Advertisement.VideoSeconds + 0.7f);
        // The lives video adds 3 lives.
        Assert.Equal(lives + 3, game.lives);
        Assert.Equal("You Have Earned 10 Lives!", gameplay.watchVideoText2.text);
        Host.Run(2f);
        Assert.False(gameplay.earnLivesPanel.activeSelf);
        gameplay.PrompUserToWatchVideoForChar();
        // After the character prompt the same callback unlocks and selects character 8 and pays no
        // coins.
        gameplay.VideoWatchedGivePlayerLives();
        Assert.True(game.playersZenlebex[8]);
        Assert.Equal(8, game.selectedPlayerZenlebex);
        Assert.Equal(500, game.coins);
    }

    [Fact]
    public void CharactersUnlockInAFixedOrderAndTheButtonWaitsForItsCount()
    {
        Scenes.Load("MainMenu2");
        // Loading a level raises the count from 4 to 5; the button stays hidden during play and
        // shows at the game over.
        PlayerPrefs.SetInt("unlockCharCount", 4);
        Level();
        Assert.False(Scenes.Gameplay.unlockCharBtn.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("unlockCharCount"));
        GameplayControllerLanvodex gameplay = GameOver(Run());
        Assert.True(gameplay.unlockCharBtn.activeSelf);
        GameController game = GameController.instance;
        // Characters unlock in this fixed order, and each is selected at once.
        foreach (int character in new[] { 8, 12, 29, 1, 11 })
        {
            gameplay.PrompUserToWatchVideoForChar();
            gameplay.VideoWatchedGivePlayerLives();
            Assert.True(game.playersZenlebex[character]);
            Assert.Equal(character, game.selectedPlayerZenlebex);
        }
        Assert.False(gameplay.unlockCharBtn.activeSelf);
        // After five unlocks the button hides, the count drops to 0 and unlockMaxCount is 10.
        Assert.Equal(0, PlayerPrefs.GetInt("unlockCharCount"));
        Assert.Equal(10, PlayerPrefs.GetInt("unlockMaxCount"));
        Host.Run(1.6f);
        // The message and the fifth character model show after 1.6 seconds.
        Assert.Equal("You Have Unlocked Jailbird!", gameplay.watchVideoText3.text);
        Assert.True(gameplay.character[4].activeSelf);
        Level();
        Assert.False(Scenes.Gameplay.unlockCharBtn.activeSelf);
    }

    [Fact]
    public void ANotReadyOrSkippedVideoSaysSoOnThePanelThatAskedForIt()
    {
        GameplayControllerLanvodex gameplay = GameOver(Run());
        GameController game = GameController.instance;
        int coins = game.coins, lives = game.lives;
        Advertisement.ViewerResult = ShowResult.Skipped;
        try
        {
            gameplay.WatchVideoToEarnExtraLives();
            // Asking again while a video is playing gives the not-ready message.
            gameplay.WatchVideoToEarnExtraLives();
            Assert.Equal("Video Not Ready, Try Again Later!", gameplay.watchVideoText.text);
            Host.Run(Advertisement.VideoSeconds + 0.1f);
            Assert.Equal("Video Skipped, No Reward!", gameplay.watchVideoText.text);
            gameplay.WatchVideoToEarnExtraLives2();
            // A skipped video shows its message on the panel that asked and gives no coins or
            // lives.
            Host.Run(Advertisement.VideoSeconds + 0.1f);
            Assert.Equal("Video Skipped, No Reward!", gameplay.watchVideoText2.text);
            Assert.Equal(coins, game.coins);
            Assert.Equal(lives, game.lives);
            gameplay.CloseLivesRewardPanel();
            Advertisement.ViewerResult = ShowResult.Finished;
            // With a finished result, the coins prompt pays coins and not lives.
            gameplay.PrompUserToWatchVideo();
            gameplay.WatchVideoToEarnExtraLives();
            Host.Run(Advertisement.VideoSeconds + 0.1f);
            Assert.Equal(lives, game.lives);
            Assert.True(game.coins > coins);
        }
        finally
        {
            // Restored here so that a failed assertion does not leave later tests with skipped
            // videos.
            Advertisement.ViewerResult = ShowResult.Finished;
        }
    }
}
