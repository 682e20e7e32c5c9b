/*
 * Checks TileManager in Level1 by walking the placed tiles: a tile's end point is its first
 * grandchild, and TileAt finds the one tile sitting within 0.01 of a point. Recycling is started
 * by sending OnBecameInvisible or OnTriggerExit directly, and the clock is advanced past the delay
 * before the pools are checked. Random outcomes are fixed with Seed, whose predicate must make the
 * same draws as the code under test and in the same order, or the seed it finds gives a different
 * result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The endless track and the speed-trial track.</summary>
public class TrackTests : World
{
    static GameObject TileAt(Vector3 point) => GameObject.FindGameObjectsWithTag("Tile")
        .SingleOrDefault(t => (t.transform.position - point).sqrMagnitude < 1e-4f);

    /// <summary>
    /// The chain of placed tiles begins at the end of the object carrying StartPlatformTurnOff.
    /// </summary>
    static GameObject Start => Object.FindObjectOfType<StartPlatformTurnOff>().gameObject;

    /// <summary>
    /// GetChild throws unless the tile has a child with a child of its own, so every tile passed
    /// here must have that shape.
    /// </summary>
    static Vector3 End(GameObject tile) => tile.transform.GetChild(0).GetChild(0).position;

    [Fact]
    public void TilesArePooledPlacedEachAtTheEndOfTheLastAndRecycledOutOfView()
    {
        Level();
        TileManager tiles = TileManager.Instance;
        // 80 tiles are pooled in all; 35 are placed and active, and the other 45 wait in the left
        // and top pools.
        Assert.Equal(80 - 35, tiles.getLeftTiles.Count + tiles.getTopTiles.Count);
        Assert.Equal(35, GameObject.FindGameObjectsWithTag("Tile").Length);
        GameObject tile = Start;
        // Following end points from the start 35 times reaches the current tile, so each tile sits
        // at the end of the one before.
        for (int i = 0; i < 35; i++) tile = TileAt(End(tile));
        Assert.Same(tiles.currentTile, tile);
        GameObject first = TileAt(End(Start));
        // The item is switched on first so the test can see recycling switch it off.
        first.GetComponent<TileCollider>().Items[1].SetActive(true);
        first.SendMessage("OnBecameInvisible");
        // Recycling is expected within 2.1 seconds, and the tile returns to the pool that matches
        // its name.
        Host.Run(2.1f);
        Assert.False(first.activeSelf);
        Assert.False(first.GetComponent<TileCollider>().Items[1].activeSelf);
        Assert.Contains(first, first.name == "leftTile" ? tiles.getLeftTiles : tiles.getTopTiles);
        GameObject second = TileAt(End(first));
        second.SendMessage("OnBecameInvisible");
        // The count stays at 35, and the newest tile sits at the end of the previous last tile.
        Assert.Equal(35, GameObject.FindGameObjectsWithTag("Tile").Length);
        Assert.Equal(End(tile), tiles.currentTile.transform.position);
        GameObject start = Start, scenery = null;
        Host.Build(() => scenery = Scenes.Make("Scenery").AddComponent<makeInactive>().gameObject);
        // The start platform turns off between 5.9 and 6.1 seconds after leaving view, while the
        // scenery object turns off at once.
        start.SendMessage("OnBecameInvisible");
        scenery.SendMessage("OnBecameInvisible");
        Assert.False(scenery.activeSelf);
        Host.Run(5.9f);
        Assert.True(start.activeSelf);
        Host.Run(0.2f);
        Assert.False(start.activeSelf);
    }

    [Fact]
    public void TurnsAndStraightStretchesFollowATimedCycle()
    {
        Level();
        TileManager tiles = TileManager.Instance;
        // The expected indexes are checked at 17, 21 and 26 seconds, so changing the cycle timing
        // changes these checks.
        Host.Run(17f);
        Assert.Equal(2, tiles.LongStretchIndex);
        Host.Run(4f);
        Assert.True(tiles.longStretchEnable);
        Assert.Equal(4, tiles.LongStretchIndex);
        Assert.Equal(1, tiles.LongStretchIndex2);
        Host.Run(5f);
        Assert.True(tiles.longStretchEnable2);
        Assert.Equal(0, tiles.LongStretchIndex2);
        // A score of 250 moves LongStretchIndex to 8 within one frame.
        Scenes.Runner.score = 250;
        Host.Step();
        Assert.Equal(8, tiles.LongStretchIndex);
        GameObject first = TileAt(End(Start));
        first.SendMessage("OnBecameInvisible");
        Host.Run(2.1f);
        // Seed makes the next Range(0, 8) draw 5, which the test expects to make spawnTile place a
        // left tile.
        Seed(() => UnityEngine.Random.Range(0, 8) == 5);
        tiles.spawnTile();
        Assert.Equal("leftTile", tiles.currentTile.name);
        Host.Run(3f);
        // Three seconds later both long stretches are off and LongStretchIndex is back at 2.
        Assert.False(tiles.longStretchEnable || tiles.longStretchEnable2);
        Assert.Equal(2, tiles.LongStretchIndex);
    }

    [Fact]
    public void TileItemsAreRolledByScoreAndHealth()
    {
        SimplePeopleController runner = Level();
        TileManager tiles = TileManager.Instance;
        GameObject tile = tiles.getTopTiles.Peek();
        GameObject[] items = tile.GetComponent<TileItemSpawn>().Items;
        // Switches the tile off and on so its items are drawn again, with the Range(0, 20) draw
        // fixed to rand.
        void Roll(int rand, bool spawnEnable = false)
        {
            tile.SetActive(false);
            // Skip(1) shifts the indexes, so i values 10 and 11 are items[11] and items[12]; those
            // two and items[0] keep their state between rolls.
            foreach (GameObject item in items.Skip(1).Where((_, i) => i != 10 && i != 11)) item.SetActive(false);
            // With spawnEnable set, the predicate first spends one Range(0, 4) draw so that the
            // Range(0, 20) draw lines up with the code's order.
            tiles.spawnEnable = spawnEnable;
            // The flag's item 19 is a zombie group, which draws once when it shows.
            Seed(() => (!spawnEnable || UnityEngine.Random.Range(0, 4) >= 0) && UnityEngine.Random.Range(0, 20) == rand);
            tile.SetActive(true);
        }
        runner.score = 310;
        Roll(1);
        // At a score of 310 a draw of 1 shows items 2 and 9, item 22 rather than 23, the second
        // child of item 12 and exactly one of item 11's first three children.
        Assert.True(items[2].activeSelf && items[9].activeSelf);
        Assert.True(items[22].activeSelf && !items[23].activeSelf);
        Assert.True(items[12].transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(1, Enumerable.Range(0, 3).Count(i => items[11].transform.GetChild(i).gameObject.activeSelf));
        runner.score = 10;
        Roll(1);
        // At a score of 10 the same draw shows neither item 2 nor item 9, and shows the first
        // child of item 12 instead.
        Assert.False(items[2].activeSelf || items[9].activeSelf);
        Assert.True(items[12].transform.GetChild(0).gameObject.activeSelf);
        runner.score = 30;
        Roll(12);
        // At full health a draw of 12 leaves item 21 off; at 15 health it shows.
        Assert.False(items[21].activeSelf);
        Assert.True(items[23].activeSelf && !items[22].activeSelf);
        runner.health = 15f;
        Roll(12);
        Assert.True(items[21].activeSelf);
        runner.health = 8f;
        Roll(14);
        // At 8 health a draw of 14 shows item 24.
        Assert.True(items[24].activeSelf);
        Roll(0, true);
        // A roll with spawnEnable clears the flag; with a draw of 0 it shows item 1 but not the
        // zombie group.
        Assert.False(tiles.spawnEnable);
        Assert.True(items[1].activeSelf && !items[19].activeSelf);
        tiles.timer = 4f;
        Roll(8, true);
        // With the timer at 4, a draw of 8 shows the zombie group and item 18 and resets the timer
        // to 0.
        Assert.True(items[19].activeSelf && items[18].activeSelf);
        Assert.Equal(0f, tiles.timer);
        runner.score = -5;
        Roll(8);
        // A negative score keeps item 18 off for the same draw.
        Assert.False(items[18].activeSelf);
    }

    static GameObject TrialTile(string name)
    {
        // Builds a bare tile tagged Tile with 22 children and the speed-trial collider, named
        // after the pool it should return to.
        GameObject tile = null;
        Host.Build(() =>
        {
            tile = Scenes.Make(name, null, "Tile");
            for (int i = 0; i < 22; i++) Scenes.Make("Child" + i, tile.transform);
            tile.AddComponent<SpeedTrialTileCollider>();
        });
        return tile;
    }

    [Fact]
    public void SpeedTrialTilesAreRecycledWhenTheRunnerLeavesThem()
    {
        SimplePeopleController runner = Run();
        TileManager tiles = TileManager.Instance;
        int pooled = tiles.getTopTiles.Count + tiles.getLeftTiles.Count;
        GameObject tile = TrialTile("topTile");
        tile.SendMessage("OnTriggerExit", runner.GetComponent<Collider>());
        Host.Run(1.3f);
        // 1.3 seconds after the runner leaves, the tile and its second child are off and the tile
        // is what the top pool's Peek returns.
        Assert.False(tile.activeSelf);
        Assert.False(tile.transform.GetChild(1).gameObject.activeSelf);
        Assert.Same(tile, tiles.getTopTiles.Peek());
        GameObject next = TrialTile("leftTile");
        next.SendMessage("OnTriggerExit", runner.GetComponent<Collider>());
        // Right after the exit the pool count is unchanged, since recycling waits.
        Assert.Equal(pooled, tiles.getTopTiles.Count + tiles.getLeftTiles.Count);
        runner.isDead = true;
        Host.Run(1.3f);
        // With the runner dead the tile and its second child are left active.
        Assert.True(next.activeSelf);
        Assert.True(next.transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void TheSpeedTrialModelTurnsZombieWhenTheRunnerIsSwitchedOff()
    {
        SimplePeopleController runner = Run();
        runner.GetComponentInChildren<SimplePeopleController2>().enabled = false;
        SpeedTrialPlayerController2 model = null;
        Host.Build(() =>
        {
            GameObject go = Scenes.Make("TrialModel", runner.transform);
            Scenes.Make("Zombie", go.transform);
            Scenes.Make("Body", go.transform);
            model = go.AddComponent<SpeedTrialPlayerController2>();
            model.animator2 = go.AddComponent<Animator>();
            model.particleSys5 = Scenes.Make("Burst");
        });
        Host.Step();
        // The zombie child starts hidden.
        Assert.False(model.transform.GetChild(0).gameObject.activeSelf);
        Host.Tap();
        Host.Step();
        // The first tap leaves the model facing 0 degrees and the second turns it to 270.
        Assert.Equal(0f, model.transform.eulerAngles.y, 3);
        Host.Tap();
        Host.Step();
        Assert.Equal(270f, model.transform.eulerAngles.y, 3);
        runner.turnOffPlayer = true;
        Host.Step();
        // Within one frame the model clears turnOffPlayer and hides the body.
        Assert.False(runner.turnOffPlayer);
        Assert.False(model.transform.GetChild(1).gameObject.activeSelf);
        Host.Run(0.6f);
        // After 0.6 seconds the zombie shows at scale 0.7 playing Zombie_Idle.
        Assert.True(model.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0.7f, model.transform.localScale.x, 4);
        Assert.True(model.animator2.GetCurrentAnimatorStateInfo(0).IsName("Zombie_Idle"));
    }
}
