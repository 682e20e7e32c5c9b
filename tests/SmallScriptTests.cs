/*
 * Builds single scripts on bare objects with Host.Build rather than loading a scene, then advances
 * the clock and checks positions, active flags and animator states. Seed fixes Random before the
 * dancer is enabled, so its random pick is known.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The move buttons, the tap-toggle test runner and the scene effects.</summary>
public class SmallScriptTests : World
{
    [Fact]
    public void TheMoveButtonsDriveThePlayerWhileHeld()
    {
        PlayerScript player = null;
        PlayerMovementScript left = null, right = null;
        Host.Build(() =>
        {
            player = Scenes.Make("Player").AddComponent<PlayerScript>();
            left = Scenes.Make("Left", null, "MoveLeftButton").AddComponent<PlayerMovementScript>();
            right = Scenes.Make("Right", null, "MoveRightButton").AddComponent<PlayerMovementScript>();
        });
        // Holding the left button for one second moves the player 5 units toward negative x.
        left.OnPointerDown(new PointerEventData());
        Host.Run(1f);
        Assert.Equal(-5f, player.transform.position.x, 3);
        // Releasing stops the movement, so x stays at -5.
        left.OnPointerUp(new PointerEventData());
        Host.Run(1f);
        Assert.Equal(-5f, player.transform.position.x, 3);
        right.OnPointerDown(new PointerEventData());
        // Holding right for 2 seconds moves the player 10 units, from -5 to 5.
        Host.Run(2f);
        Assert.Equal(5f, player.transform.position.x, 3);
    }

    [Fact]
    public void TheTestRunnerWaitsForATapThenEachTapTogglesItsWay()
    {
        TestPlayerController runner = null;
        Host.Build(() => runner = Scenes.Make("TestRunner").AddComponent<TestPlayerController>());
        Host.Run(1f);
        // Before any tap the runner stays at the origin.
        Assert.Equal(Vector3.zero, runner.transform.position);
        Host.Tap();
        Host.Run(1f);
        Assert.True(runner.isPlaying);
        // After the first tap it runs along z at 17.2 units per second; the second tap turns it
        // toward negative x at the same speed.
        Assert.Equal(17.2f, runner.transform.position.z, 3);
        Host.Tap();
        Host.Run(1f);
        Assert.Equal(-17.2f, runner.transform.position.x, 3);
    }

    [Fact]
    public void SceneEffectsFollowTheClockAndUnlockDancePicksADance()
    {
        SirenLight siren = null;
        V_PositionCycler vertical = null;
        X_PositionCycler sideways = null;
        UnlockDance dance = null;
        Host.Build(() =>
        {
            siren = Scenes.Make("Siren").AddComponent<SirenLight>();
            siren.light1 = Scenes.Make("Light1");
            siren.light2 = Scenes.Make("Light2");
            vertical = Scenes.Make("Lift").AddComponent<V_PositionCycler>();
            vertical.Mytransform = vertical.transform;
            sideways = Scenes.Make("Slider").AddComponent<X_PositionCycler>();
            dance = Scenes.Make("Dancer").AddComponent<UnlockDance>();
            dance.animator = dance.gameObject.AddComponent<Animator>();
            // The dancer starts inactive so its dance is picked only when it is enabled, after
            // Seed.
            dance.gameObject.SetActive(false);
        });
        Host.Run(0.5f);
        // The siren alternates its two lights: light1 is on at half a second and light2 by 1.5
        // seconds.
        Assert.True(siren.light1.activeSelf && !siren.light2.activeSelf);
        Host.Run(1f);
        Assert.True(siren.light2.activeSelf && !siren.light1.activeSelf);
        Host.Run(3.5f);
        // After 5 seconds both cyclers are at -6 on their axes, and the vertical one is back at 0
        // after 10.
        Assert.Equal(-6f, vertical.transform.position.y, 2);
        Assert.Equal(-6f, sideways.transform.position.x, 2);
        Host.Run(5f);
        Assert.Equal(0f, vertical.transform.position.y, 2);
        // Seed finds a seed whose next Range(0, 3) draw is 1, which the test expects to select
        // Idle_Wave.
        Seed(() => Random.Range(0, 3) == 1);
        dance.gameObject.SetActive(true);
        Assert.True(dance.animator.GetCurrentAnimatorStateInfo(0).IsName("Idle_Wave"));
    }
}
