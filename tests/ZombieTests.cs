/*
 * Tests for the zombie behaviours. Each test builds a small scene with the World helpers, wires
 * zombie components to the runner inside Host.Build, and advances time with Host or Scenes. It
 * then checks the effects on the runner's health, coins and lives, on the police figure, and on
 * which members of a zombie group are shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The chasers, the roaming, pre-run and front zombies, and zombie groups.</summary>
public class ZombieTests : World
{
    /// <summary>
    /// Makes a named object at the given position and gives it an Animator and a Rigidbody, so
    /// tests can assign those components to zombie fields.
    /// </summary>
    static GameObject Body(string name, Vector3 position)
    {
        GameObject go = Scenes.Make(name);
        go.transform.position = position;
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody>();
        return go;
    }

    [Fact]
    public void TheChasersCatchThePoliceFigureThenBiteTheRunner()
    {
        SimplePeopleController runner = Run();
        GhostScript police = Object.FindObjectOfType<GhostScript>();
        ZombieChaserL1New chaser = Object.FindObjectOfType<ZombieChaserL1New>();
        // Twelve seconds are enough for the chaser to reach the police figure. The figure is then
        // marked killed and hidden, and the chaser's body is shown.
        Scenes.Play(12f);
        Assert.True(police.pkilled);
        Assert.False(police.gameObject.activeSelf);
        Assert.True(chaser.ZamBody.activeSelf);
        runner.score = 150;
        runner.goldCoinCount = 5;
        // Advances one frame at a time, for at most 1200 frames, and stops at the first change
        // from full health. That isolates a single bite: 100 becomes 90, and one coin is taken (5
        // becomes 4).
        for (int i = 0; i < 1200 && runner.health == 100f; i++) Scenes.Play(Host.FrameTime);
        Assert.Equal(90f, runner.health);
        Assert.Equal(4, runner.goldCoinCount);
        Assert.True(runner.Dialog[3].activeSelf);
    }

    [Fact]
    public void AChaserTargetsThePoliceUntilItIsCaughtOrTheScorePasses30AndAShieldStopsItsBites()
    {
        SimplePeopleController runner = Level();
        GhostScript police = Object.FindObjectOfType<GhostScript>();
        ZombieScript zombie = null;
        Host.Build(() =>
        {
            zombie = Body("Zombie", new Vector3(0f, 1f, -20f)).AddComponent<ZombieScript>();
            zombie.mainCharacter = runner.gameObject;
            zombie.police = police.gameObject;
            zombie.ZamBody = Scenes.Make("Body", zombie.transform);
            zombie.damageImage = runner.damageImage;
        });
        // With the score at 0 and the police alive, the zombie measures distance to the police
        // figure.
        Host.Step();
        Assert.Equal(zombie.pDistance, zombie.distance);
        // A score of 31 is past 30, so after one step the target becomes the runner.
        runner.score = 31;
        Host.Step();
        Assert.Equal(zombie.playerDistance, zombie.distance);
        // Lowering the score back to 10 doesn't bring back the police target while the police
        // figure is marked killed.
        runner.score = 10;
        police.pkilled = true;
        Host.Step(2);
        Assert.Equal(zombie.playerDistance, zombie.distance);
        Host.Run(0.3f);
        Assert.False(police.gameObject.activeSelf);
        Assert.True(zombie.ZamBody.activeSelf);
        // Putting the zombie on the runner's position makes it bite. One bite costs 5 health and
        // one coin, so 2 coins become 1.
        zombie.transform.position = runner.MyTransform.position;
        runner.goldCoinCount = 2;
        Host.Run(0.4f);
        Assert.Equal(95f, runner.health);
        Assert.Equal(1, runner.goldCoinCount);
        // With a shield on, a further second passes with health still at 95.
        runner.haveShield = true;
        Host.Run(1f);
        Assert.Equal(95f, runner.health);
    }

    [Fact]
    public void ARoamingZombieBitesOnContactAndAForkKnocksItOut()
    {
        SimplePeopleController runner = Level();
        ZombieScript2 zombie = null;
        Host.Build(() =>
        {
            GameObject go = Body("Roamer", runner.MyTransform.position + new Vector3(0f, 0.5f, 0f));
            zombie = go.AddComponent<ZombieScript2>();
            zombie.Mytransform = go.transform;
            zombie.mainCharacter = runner.gameObject;
            zombie.controller = runner;
            zombie.animator = go.GetComponent<Animator>();
            zombie.rigidBody = go.GetComponent<Rigidbody>();
            zombie.ZamBody = Scenes.Make("Body", go.transform);
        });
        // One contact with the runner, followed by 2.1 seconds, gives exactly one 5-point bite.
        Touch(zombie, runner.gameObject);
        Host.Run(2.1f);
        Assert.Equal(95f, runner.health);
        // Touching a Fork knocks the zombie out at once. The runner ends with one coin, and the
        // laser pool reports one object in use.
        Touch(zombie, Thing("Fork"));
        Assert.False(zombie.gameObject.activeSelf);
        Assert.Equal(1, runner.goldCoinCount);
        Assert.Equal(1, Used(LaserPoolerScript.current));
    }

    [Fact]
    public void APreRunZombieBitesAndEndsTheGameBeforeTheFirstTap()
    {
        SimplePeopleController runner = Level();
        Host.Build(() =>
        {
            // Placed 1.5 units behind the runner, close enough to reach it within 0.7 seconds.
            GameObject go = Body("PreRun", runner.MyTransform.position + new Vector3(0f, 0f, -1.5f));
            var zombie = go.AddComponent<ZombieScriptPreGame>();
            zombie.FastSpeed = true;
            zombie.mainCharacter = runner.gameObject;
            zombie.damageImage = runner.damageImage;
            zombie.preGameActivityEnable = true;
        });
        Host.Run(0.7f);
        Assert.Equal(95f, runner.health);
        // At 5 health the next 5-point bite is fatal. That turns the runner into a zombie and
        // costs one life.
        runner.health = 5f;
        Host.Run(0.6f);
        Assert.True(runner.isDead);
        Assert.True(Scenes.Gameplay.becomeZombie);
        Assert.Equal(GameController.instance.startLives - 1, GameController.instance.lives);
    }

    [Fact]
    public void FrontChasersWalkUpBeforeTheRunAndBite()
    {
        SimplePeopleController runner = Level();
        Host.Build(() =>
        {
            var four = Body("Four", runner.MyTransform.position + new Vector3(0f, 0f, -0.5f)).AddComponent<ZombieScript4>();
            four.mainCharacter = runner.gameObject;
            four.ZamBody = Scenes.Make("Body", four.transform);
            four.damageImage = runner.damageImage;
            // Both front chasers have pre-run movement and attacks enabled, and they stand half a
            // unit behind and ahead of the runner.
            four.preGameActivityEnable = four.preGameAttackEnable = true;
            var one = Body("One", runner.MyTransform.position + new Vector3(0f, 0f, 0.5f)).AddComponent<ZombieChaserNew1>();
            one.Mytransform = one.transform;
            one.mainCharacter = runner.gameObject;
            one.mainCharacterTransform = runner.transform;
            one.controller = runner;
            one.rigidBody = one.GetComponent<Rigidbody>();
            one.animator = one.GetComponent<Animator>();
            one.ZamBody = Scenes.Make("Body", one.transform);
            one.damageImage = runner.damageImage;
            one.preGameActivityEnable = one.preGameAttackEnable = true;
        });
        runner.goldCoinCount = 3;
        Host.Run(0.8f);
        // Together the two front chasers take 15 health, one bite of 5 and one of 10. The coin
        // count stays at 3, so these bites take no coins.
        Assert.Equal(100f - 5f - 10f, runner.health);
        Assert.Equal(3, runner.goldCoinCount);
    }

    [Fact]
    public void ZombieGroupsShowOneOrMoreOfTheirMembers()
    {
        // Builds a group whose fields Zombie1 to ZombieN point at new child objects. The group is
        // left inactive so that a later activation makes it pick its members.
        T Group<T>(int size) where T : MonoBehaviour
        {
            T group = Scenes.Make(typeof(T).Name).AddComponent<T>();
            for (int i = 1; i <= size; i++) Scenes.Set(group, "Zombie" + i, Scenes.Make("Zombie" + i, group.transform));
            group.gameObject.SetActive(false);
            return group;
        }
        // Reads the active flag of each child in order, to show which members the group displayed.
        bool[] Shown(Component group) => Enumerable.Range(0, group.transform.childCount).Select(i => group.transform.GetChild(i).gameObject.activeSelf).ToArray();
        ZombieSelect four = null;
        ZombieSelect2 two = null;
        ZombieSelect3 three = null;
        Host.Build(() =>
        {
            four = Group<ZombieSelect>(4);
            two = Group<ZombieSelect2>(2);
            three = Group<ZombieSelect3>(3);
        });
        // With the draw from 0 to 3 pinned to 2, the four-member group shows only its third child.
        Seed(() => UnityEngine.Random.Range(0, 4) == 2);
        four.gameObject.SetActive(true);
        Assert.Equal(new[] { false, false, true, false }, Shown(four));
        // A draw of 0 makes the two-member group show both of its members.
        Seed(() => UnityEngine.Random.Range(0, 3) == 0);
        two.gameObject.SetActive(true);
        Assert.Equal(new[] { true, true }, Shown(two));
        // A draw of 2 from the range 0 to 6 makes the three-member group show its second and third
        // members.
        Seed(() => UnityEngine.Random.Range(0, 7) == 2);
        three.gameObject.SetActive(true);
        Assert.Equal(new[] { false, true, true }, Shown(three));
    }
}
