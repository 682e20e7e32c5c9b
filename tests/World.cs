using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine and save folder for each test, the scenes built as the example builds them. A
/// test fails too if a script threw.
/// </summary>
public abstract class World : IDisposable
{
    protected World()
    {
        Host.Reset();
        Host.DataPath = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
        Scenes.Install();
    }

    public void Dispose()
    {
        Exception[] errors = Host.Errors.ToArray();
        Host.Reset();
        if (Directory.Exists(Host.DataPath)) Directory.Delete(Host.DataPath, true);
        Assert.Empty(errors);
    }

    /// <summary>Loads a level and waits until the loading screen lets it begin.</summary>
    protected static SimplePeopleController Level(string scene = "Level1")
    {
        Scenes.Load(scene);
        Host.Step();
        while (!LoadingScreen.instance.levelHasBegan) Host.Step();
        return Scenes.Runner;
    }

    /// <summary>A level with the run started by a tap.</summary>
    protected static SimplePeopleController Run(string scene = "Level1")
    {
        SimplePeopleController runner = Level(scene);
        Host.Tap();
        Host.Step();
        return runner;
    }

    /// <summary>Ends the run by a fall, on the last life, so the game-over screen follows at once.</summary>
    protected static GameplayControllerLanvodex GameOver(SimplePeopleController runner)
    {
        GameController.instance.lives = 1;
        runner.MyTransform.position = new Vector3(0f, -6f, 0f);
        Host.Run(1f);
        return Scenes.Gameplay;
    }

    protected static GameObject Thing(string tag)
    {
        GameObject thing = Scenes.Make(tag, null, tag);
        thing.AddComponent<Collider>();
        return thing;
    }

    /// <summary>What physics sends when a body enters a trigger.</summary>
    protected static void Touch(Component body, GameObject other) => body.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());

    protected static int Used(SuperchargedPoolerScript pool) => pool.pooledObjects.Count(o => o.activeSelf);

    /// <summary>A pool that may not grow, with every copy in use.</summary>
    protected static void Exhaust(SuperchargedPoolerScript pool)
    {
        pool.willGrow = false;
        pool.pooledObjects.ForEach(o => o.SetActive(true));
    }

    /// <summary>Seeds Random so that the next draws give what the test wants.</summary>
    protected static void Seed(Func<bool> wanted)
    {
        int seed = 0;
        while (true)
        {
            UnityEngine.Random.InitState(seed);
            if (wanted()) break;
            seed++;
        }
        UnityEngine.Random.InitState(seed);
    }
}
