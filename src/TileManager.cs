/*
 * Keeps two pools of inactive tile objects, one per prefab, and lays them end to end by popping a
 * tile and placing it at a child point of the last placed tile. Start fills each pool with 40
 * tiles and then places the opening run through spawnTile. Update runs a repeating three-phase
 * timer cycle (normal play, then two long-stretch phases) and reads a score band. Together these
 * set LongStretchIndex and LongStretchIndex2, which spawnTile reads to choose each new tile's
 * direction. The pools are also exposed through getLeftTiles and getTopTiles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TileManager : MonoBehaviour
{

	/// <summary>
	/// Cached manager, filled lazily by Instance.
	/// </summary>
	private static TileManager instance;
	/// <summary>
	/// Pool of inactive left tiles that spawnTile pops from; other code can reach it through
	/// getLeftTiles.
	/// </summary>
	private Stack<GameObject> leftTiles = new Stack<GameObject> ();
	private Stack<GameObject> topTiles = new Stack<GameObject> ();
	/// <summary>
	/// Last tile placed. The next tile is positioned from a child of this tile's first child, so it
	/// must hold a starting tile with that hierarchy before the first spawnTile call.
	/// </summary>
	public GameObject currentTile;
	/// <summary>
	/// createTiles uses index 0 as the left prefab and index 1 as the top prefab.
	/// </summary>
	public GameObject[] tilePrefabs;
	public SimplePeopleController simplePeopleController;
    public float timeBetweenSpawn = 5.0f;
    public int spawnStartScore = 100;
    public float timeBetweenSpawn2 = 5.0f;
    public int spawnStartScore2 = 100;
    public int item8SpawnScore = 100;
    public int item20SpawnScore = 100;
    public float timer;
    /// <summary>
    /// Turned on once score passes spawnStartScore and timer reaches timeBetweenSpawn; this class
    /// never turns it off.
    /// </summary>
    public bool spawnEnable;
    private float timer2;
    /// <summary>
    /// Time spent in the normal phase; reset when the second long stretch ends.
    /// </summary>
    private float timer3;
    private float timer4;
	/// <summary>
	/// Exclusive upper bound for the random pick in spawnTile. A value of 2 gives an even left/top
	/// choice, and larger values add picks that follow LongStretchIndex2.
	/// </summary>
	public int LongStretchIndex = 2;
	/// <summary>
	/// Direction of long-stretch picks: 1 sends them to top tiles, 0 to left tiles.
	/// </summary>
	public int LongStretchIndex2 = 1;
	public bool longStretchEnable;
	public bool longStretchEnable2;
	private float timer5;
    /// <summary>
    /// Length of the normal phase before the first long stretch begins.
    /// </summary>
    public float timeBetweenLongStretch = 20.0f;
    /// <summary>
    /// Length of each of the two long-stretch phases.
    /// </summary>
    public float timeBetweenLongStretch2 = 5.0f;

    public int Level1StretchStartScore = 100;
    public int Level2StretchStartScore = 200;
    public int Level3StretchStartScore = 300;
    public int LongStretchIndexUpdate;
    public float mediPackStartScore = 20.0f;
    public bool switchTileInGame;
    public bool firstSpawnDone;
    public GameObject[] Items;

    /// <summary>
    /// Returns the cached manager and searches the scene only while the cache is empty; it stays
    /// null if the scene has no manager.
    /// </summary>
    public static TileManager Instance{
		get{
			if (instance == null) {
				instance = FindObjectOfType<TileManager>();
			}
			return instance;
		}
	}

	// Use this for initialization
	void Start ()
    {
		// spawnTile stops once 35 tiles are out, so only the first 35 of these 40 calls place a
		// tile.
		createTiles(40);
		for(int i=0;i<40;i++)
            spawnTile();

        longStretchEnable = false;
        longStretchEnable2 = false;
    }

	// Update is called once per frame
	void Update ()
    {
        timer += SimplePeopleController.GlobalSmoothDeltaTime;
        if (simplePeopleController.score > spawnStartScore && timer >= timeBetweenSpawn && spawnEnable == false)
        {
            spawnEnable = true;
        }

        timer3 += SimplePeopleController.GlobalSmoothDeltaTime;
        // Normal to first long stretch. timer4 is restarted here because it keeps growing in every
        // phase, and the phase should last a full timeBetweenLongStretch2.
        if (timer3 >= timeBetweenLongStretch && longStretchEnable == false && longStretchEnable2 == false)
        {
            longStretchEnable = true;
            longStretchEnable2 = false;
            timer4 = 0.0f;
        }

        timer4 += SimplePeopleController.GlobalSmoothDeltaTime;
        // First long stretch to second long stretch; timer5 is restarted for the same reason.
        if (timer4 >= timeBetweenLongStretch2 && longStretchEnable == true && longStretchEnable2 == false)
        {
            longStretchEnable = false;
            longStretchEnable2 = true;
            timer5 = 0.0f;
        }

        timer5 += SimplePeopleController.GlobalSmoothDeltaTime;
        // Second long stretch back to normal play, with timer3 restarted so the next normal phase
        // runs its full length.
        if(timer5 >= timeBetweenLongStretch2 && longStretchEnable == false && longStretchEnable2 == true)
        {
            longStretchEnable = false;
            longStretchEnable2 = false;
            timer3 = 0.0f;
        }

        // update the StretchLongIndex according to player's score
        if(simplePeopleController.score < Level1StretchStartScore)
        {
            LongStretchIndexUpdate = 4;
        }
        else if (simplePeopleController.score >= Level1StretchStartScore && simplePeopleController.score < Level2StretchStartScore)
        {
            LongStretchIndexUpdate = 6;
        }
        else if (simplePeopleController.score >= Level2StretchStartScore && simplePeopleController.score < Level3StretchStartScore)
        {
            LongStretchIndexUpdate = 8;
        }
        else
        {
            LongStretchIndexUpdate = 16;
        }

        // check whether we are in a long Stretch time interval
        if (longStretchEnable == true)
        {
            LongStretchIndex = LongStretchIndexUpdate;
            LongStretchIndex2 = 1;
        }
        else if (longStretchEnable2 == true)
        {
            LongStretchIndex = LongStretchIndexUpdate;
            LongStretchIndex2 = 0;
        }
        else
        {
            // Picks can only be 0 or 1 here, so LongStretchIndex2 keeps its last value without
            // being read.
            LongStretchIndex = 2;
        }
    }

	/// <summary>
	/// Places the next tile at child point 0 (left) or 1 (top) under currentTile's first child,
	/// activates it, and makes it the new currentTile.
	/// </summary>
	public void spawnTile()
    {
		int count = leftTiles.Count + topTiles.Count;
		// The 80 matches two pools of 40 from Start; a tile counts as out once it has been popped
		// and not pushed back.
		int tilesOut = 80 - count;
		if (tilesOut < 35)
        {
            // The integer Random.Range excludes its maximum, so the pick lies in 0 to
            // LongStretchIndex minus 1.
            int spawnItem = Random.Range(0, LongStretchIndex);

            if (spawnItem == 0)
            {
                GameObject left = leftTiles.Pop();
                left.SetActive(true);
                left.transform.position = currentTile.transform.GetChild(0).transform.GetChild(spawnItem).position;
                currentTile = left;
            }

            else if (spawnItem == 1)
            {
                GameObject top = topTiles.Pop();
                top.SetActive(true);
                top.transform.position = currentTile.transform.GetChild(0).transform.GetChild(spawnItem).position;
                currentTile = top;
            }
            //Very Long Stretch
            else if (LongStretchIndex2 == 1)
            {
                GameObject top = topTiles.Pop();
                top.SetActive(true);
                top.transform.position = currentTile.transform.GetChild(0).transform.GetChild(1).position;
                currentTile = top;
            }
            //Very Long Stretch
            else if (LongStretchIndex2 == 0)
            {
                GameObject left = leftTiles.Pop();
                left.SetActive(true);
                left.transform.position = currentTile.transform.GetChild(0).transform.GetChild(0).position;
                currentTile = left;
            }
        }
			

	}
	/// <summary>
	/// Creates count tiles of each kind, deactivates them, and pushes them onto their pools.
	/// </summary>
	public void createTiles(int count)
	{
		for(int i=0;i<count;i++)
		{
			GameObject obj = Instantiate(tilePrefabs[0]);
			obj.name = "leftTile";
			obj.SetActive(false);
			leftTiles.Push(obj);
			obj = Instantiate(tilePrefabs[1]);
			obj.name = "topTile";
			obj.SetActive(false);
			topTiles.Push(obj);
		}
	}
	
	public Stack<GameObject> getLeftTiles
	{
		get
		{
			return leftTiles;
		}
		set
		{
			this.leftTiles = value;
		}
	}
	public Stack<GameObject> getTopTiles
	{
		get
		{
			return topTiles;
		}
		set
		{
			this.topTiles = value;
		}
	}

    /// <summary>
    /// Restarts the spawn timer and turns spawning on directly, skipping the score check.
    /// </summary>
    void ActivateSpawn()
    {
        timer = 0.0f;
        spawnEnable = true;
    }


}
