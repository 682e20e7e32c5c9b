/*
 * Plays Level1 through the World helpers: Level waits for the loading screen, Run adds the
 * starting tap, Thing makes a tagged object with a collider and Touch sends it to the runner as
 * OnTriggerEnter. Results are read from the runner's fields and from pooled effects and sounds,
 * where Used counts the active copies in a pool. Health, coins and scale are traced step by step,
 * so each expected value depends on every touch before it in the same test. The last test writes
 * gear flags in the main menu before loading the level.
 */
using UnityEngine;
using Xunit;

/// <summary>The run, pickups, hazards, power-ups and saved gear.</summary>
public class RunTests : World
{
    [Fact]
    public void ATapStartsTheRunOnceTheLevelHasBegunThenTheScoreCountsAndTapsTurn()
    {
        Scenes.Load("Level1");
        SimplePeopleController runner = Scenes.Runner;
        // A tap before the loading screen lets the level begin does not start the run.
        Host.Tap();
        Host.Step();
        Assert.False(runner.isPlaying);
        while (!LoadingScreen.instance.levelHasBegan) Host.Step();
        // Even after the level has begun, a tap is ignored while the time scale is not 1.
        Time.timeScale = 0.5f;
        Host.Tap();
        Host.Step();
        Assert.False(runner.isPlaying);
        Time.timeScale = 1f;
        Host.Tap();
        Host.Step();
        Assert.True(runner.isPlaying);
        // The run starts with a score of 5, and 1.6 seconds later it is 10.
        Assert.Equal(5, runner.score);
        Vector3 start = runner.MyTransform.position;
        Host.Run(1.6f);
        Assert.Equal(10, runner.score);
        Assert.True(runner.MyTransform.position.z > start.z + 10f);
        float x = runner.MyTransform.position.x;
        // Each tap turns the runner; here it moves more than 5 units toward negative x within half
        // a second.
        Host.Tap();
        Host.Run(0.5f);
        Assert.True(runner.MyTransform.position.x < x - 5f);
    }

    [Fact]
    public void SpeedRampsToACapThatRisesWithTheScoreBandAndBoostsSetTheirOwn()
    {
        SimplePeopleController runner = Run();
        Host.Run(1f);
        // With no boost the speed settles at 14; a score of 350 raises the cap to 15 and a score
        // of 950 to 17.5.
        Assert.Equal(14f, runner.speed);
        runner.score = 350;
        Host.Run(1f);
        Assert.Equal(15f, runner.speed);
        runner.score = 950;
        Host.Run(1f);
        Assert.Equal(17.5f, runner.speed);
        Touch(runner, Thing("Accelerator2"));
        Host.Run(0.2f);
        // The dash booster adds 6 on top of the current cap, giving 23.5.
        Assert.Equal(17.5f + 6f, runner.speed);
        // Waiting 5 seconds lets the dash run out before nitro is checked alone.
        Host.Run(5f);
        runner.haveNitro = true;
        runner.score = 450;
        Host.Run(0.2f);
        // With nitro and a score of 450 the test expects 24.2, compared to three decimal places.
        Assert.Equal(24.2f, runner.speed, 3);
    }

    [Fact]
    public void PickupsAddCoinsAndGemsEachWithItsEffectAndSound()
    {
        SimplePeopleController runner = Run();
        // A coin adds 1 coin and uses one coin effect and one coin sound.
        Touch(runner, Thing("Coin"));
        Assert.Equal(1, runner.goldCoinCount);
        Assert.Equal(1, Used(CoinPoolerScript.current));
        Assert.Equal(1, Used(CoinSoundPoolerScript.current));
        Touch(runner, Thing("GoldPot"));
        // The gold pot adds 3, taking the count from 1 to 4.
        Assert.Equal(4, runner.goldCoinCount);
        Assert.Equal(1, Used(GoldpotSoundPoolerScript.current));
        // Red and blue gems add no coins, the green gem adds 1, giving 5, and gemCount stays 0 for
        // all three.
        Touch(runner, Thing("PickUpRed"));
        Touch(runner, Thing("PickUpBlue"));
        Assert.Equal(4, runner.goldCoinCount);
        Touch(runner, Thing("PickUpGreen"));
        Assert.Equal(5, runner.goldCoinCount);
        Assert.Equal(0, runner.gemCount);
        Assert.Equal("5", runner.goldCoinInGameText.text);
        // Each gem colour uses its own effect pool, but all three share one sound pool, hence 3
        // sounds.
        Assert.Equal(1, Used(GemRedPoolerScript.current));
        Assert.Equal(1, Used(GemPoolerScript.current));
        Assert.Equal(1, Used(GemGreenPoolerScript.current));
        Assert.Equal(3, Used(GemSoundPoolerScript.current));
    }

    [Fact]
    public void AMedipackHealsUpToFullAndCollectiblesBeforeTheRunAreOnlyHidden()
    {
        SimplePeopleController runner = Level();
        GameObject early = Thing("Coin");
        // Touched before the starting tap, a coin is hidden without being counted.
        Touch(runner, early);
        Assert.False(early.activeSelf);
        Assert.Equal(0, runner.goldCoinCount);
        Host.Tap();
        Host.Step();
        runner.health = 50f;
        Touch(runner, Thing("MediPack"));
        // A medipack heals 10; at 97 health it stops at 100 rather than 107.
        Assert.Equal(60f, runner.health);
        runner.health = 97f;
        Touch(runner, Thing("MediPack"));
        Assert.Equal(100f, runner.health);
        GameObject spare = Thing("MediPack");
        Touch(runner, spare);
        // At full health a medipack is left in place and plays no sound, so three touches use only
        // two sounds.
        Assert.True(spare.activeSelf);
        Assert.Equal(2, Used(MediPackSoundPoolerScript.current));
        // With every medipack sound in use and the pool not allowed to grow, healing still works.
        Exhaust(MediPackSoundPoolerScript.current);
        runner.health = 50f;
        Touch(runner, Thing("MediPack"));
        Assert.Equal(60f, runner.health);
    }

    [Fact]
    public void HazardsCostHealthWhenTheRunnerIsUnprotected()
    {
        SimplePeopleController runner = Run();
        // Three coins are set so the fireball's coin loss can be seen.
        runner.goldCoinCount = 3;
        Touch(runner, Thing("Spike"));
        // Each hazard costs its own amount: spike 2, fire 2, bomb 5, coconut 3 and fireball 5,
        // taking health from 100 to 83.
        Assert.Equal(98f, runner.health);
        Assert.True(runner.obstacleHit);
        Host.Step();
        // A frame after a hit, the damage overlay's alpha lies between 0.1 and 0.9.
        Assert.InRange(runner.damageImage.color.a, 0.1f, 0.9f);
        Touch(runner, Thing("Fire"));
        Assert.Equal(96f, runner.health);
        // Fire also opens the fourth dialog.
        Assert.True(runner.Dialog[3].activeSelf);
        Touch(runner, Thing("Bomb"));
        Assert.Equal(91f, runner.health);
        Assert.Equal(1, Used(ExplodePoolerScript.current));
        Assert.Equal(1, Used(ExplosionSoundPoolerScript.current));
        Touch(runner, Thing("Coconut"));
        Assert.Equal(88f, runner.health);
        // The fireball arrives as a particle collision rather than a trigger, and it also takes
        // one coin, with smoke and a coin effect.
        runner.SendMessage("OnParticleCollision", Thing("Fireball"));
        Assert.Equal(83f, runner.health);
        Assert.Equal(2, runner.goldCoinCount);
        Assert.Equal(1, Used(BlackSmokePoolerScript.current));
        Assert.Equal(1, Used(CoinPoolerScript1.current));
        // An enemy costs no health here, and the hurt sound count stays at the five hazards before
        // it.
        Touch(runner, Thing("Enemy"));
        Assert.Equal(83f, runner.health);
        Assert.Equal(5, Used(PlayerHurtSoundPoolerScript.current));
    }

    [Fact]
    public void AShieldOrGrowthProtectsFromHazards()
    {
        SimplePeopleController runner = Run();
        runner.haveShield = true;
        GameObject spike = Thing("Spike"), coconut = Thing("Coconut"), fireball = Thing("Fireball");
        // With the shield no hazard costs health; the spike and fireball are removed, the coconut
        // stays and the bomb still explodes once.
        Touch(runner, spike);
        Touch(runner, Thing("Fire"));
        Touch(runner, Thing("Bomb"));
        Touch(runner, coconut);
        runner.SendMessage("OnParticleCollision", fireball);
        Assert.Equal(100f, runner.health);
        Assert.False(spike.activeSelf);
        Assert.True(coconut.activeSelf);
        Assert.False(fireball.activeSelf);
        Assert.Equal(1, Used(ExplodePoolerScript.current));
        runner.haveShield = false;
        // Growth alone also blocks the spike and removes the enemy on contact.
        runner.growBig = true;
        GameObject enemy = Thing("Enemy");
        Touch(runner, enemy);
        Touch(runner, Thing("Spike"));
        Assert.False(enemy.activeSelf);
        Assert.Equal(100f, runner.health);
        // The test expects three active laser copies by this point.
        Assert.Equal(3, Used(LaserPoolerScript.current));
    }

    [Fact]
    public void AShieldPickupLastsItsTime()
    {
        SimplePeopleController runner = Run();
        // The power-up sound pool is exhausted first, so the pickup must work without a free
        // sound.
        Exhaust(PowerUpSoundPoolerScript.current);
        Touch(runner, Thing("Shield2"));
        Assert.True(runner.haveShield);
        Assert.True(runner.Shield.activeSelf);
        GameObject second = Thing("Shield2");
        // A second shield pickup while one is active is left in place.
        Touch(runner, second);
        Assert.True(second.activeSelf);
        // The shield lasts between 6.5 and 7.5 seconds, after which both the flag and the visual
        // are off.
        Host.Run(6.5f);
        Assert.True(runner.haveShield);
        Host.Run(1f);
        Assert.False(runner.haveShield);
        Assert.False(runner.Shield.activeSelf);
    }

    [Fact]
    public void PotionsChangeTheRunnersSizeForATime()
    {
        SimplePeopleController runner = Run();
        float size = runner.MyTransform.localScale.x;
        Touch(runner, Thing("Posion"));
        // The growth potion adds 0.4 to the scale and sets growBig.
        Assert.Equal(size + 0.4f, runner.MyTransform.localScale.x, 4);
        Assert.True(runner.growBig);
        Host.Run(5.2f);
        Assert.Equal(size - 0.2f, runner.MyTransform.localScale.x, 4);
        GameObject shrink = Thing("ShrinkPosion");
        // A shrink potion touched while the scale is still changed is left in place.
        Touch(runner, shrink);
        Assert.True(shrink.activeSelf);
        Host.Run(5f);
        Assert.Equal(size, runner.MyTransform.localScale.x, 4);
        // Touched at the original size, a shrink potion takes 0.2 off the scale for less than 5.2
        // seconds.
        Touch(runner, Thing("ShrinkPosion"));
        Assert.Equal(size - 0.2f, runner.MyTransform.localScale.x, 4);
        Host.Run(5.2f);
        Assert.Equal(size, runner.MyTransform.localScale.x, 4);
    }

    [Fact]
    public void ADashBoosterRaisesSpeedAndScoreWithATrailForItsTime()
    {
        SimplePeopleController runner = Run();
        Touch(runner, Thing("Accelerator2"));
        Assert.True(runner.accelerate2);
        Host.Run(1.6f);
        // Over 1.6 seconds the dash holds the speed at 14 + 6 and adds 8 to the score, where a
        // plain run adds 5.
        Assert.Equal(14f + 6f, runner.speed);
        Assert.Equal(5 + 8, runner.score);
        Assert.True(Used(SuperchargedPoolerScript.current) > 30);
        Host.Run(3.6f);
        // The dash ends within 5.2 seconds of the pickup.
        Assert.False(runner.accelerate2);
    }

    [Fact]
    public void SavedGearNeedsBothItsFlagAndOwnership()
    {
        Scenes.Load("MainMenu2");
        // Every gear flag is set to 1, then Hammer is cleared, so Hammer fails on its flag.
        foreach (string gear in new[] { "Fork", "Hammer", "Shield", "CoinMagnet", "Nitro", "ShrinkPosion", "EnlargePosion" })
            PlayerPrefs.SetInt(gear, 1);
        PlayerPrefs.SetInt("Hammer", 0);
        // The sixth ownership entry is false, and the test expects the sixth gear in the list,
        // ShrinkPosion, to be missing despite its flag.
        GameController.instance.weaponsZenlebex = new[] { true, true, true, true, true, false, true };
        SimplePeopleController runner = Level();
        Assert.True(runner.haveFork);
        // Gear with both flag and ownership appears as a tagged object in the level.
        Assert.NotNull(GameObject.FindGameObjectWithTag("Fork"));
        Assert.Null(GameObject.FindGameObjectWithTag("Hammer"));
        Assert.True(runner.haveShield);
        // With this gear the runner starts at 200 health, with the slider maximum and the icon to
        // match.
        Assert.Equal(200f, runner.health);
        Assert.Equal(200f, runner.healthSlider.maxValue);
        Assert.True(runner.health200Icon.activeSelf);
        Assert.False(runner.haveShrinkPosion);
        // The level starts at scale 1.5 with growBig set, and growth still holds after 6 seconds
        // of running.
        Assert.Equal(1.5f, runner.MyTransform.localScale.x, 4);
        Assert.True(runner.growBig);
        Host.Tap();
        Host.Run(6f);
        Assert.True(runner.growBig);
        // After 6 seconds the speed is 23 and the dash trail has spawned more than 30 copies.
        Assert.Equal(23f, runner.speed);
        Assert.True(Used(SuperchargedPoolerScript.current) > 30);
    }
}
