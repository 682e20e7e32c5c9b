/*
 * Recycles a path tile after the player leaves its trigger. Each exit may ask TileManager for a
 * new tile. After a delay, the tile hides a fixed set of child objects and returns itself to
 * TileManager's left or top stack, chosen by object name. The player's SimplePeopleController is
 * looked up once through the "Player" tag, and its isDead flag gates both the spawn request and
 * the recycling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedTrialTileCollider : MonoBehaviour
{
    const float fallDelay = 0.5f;

    public GameObject mainCharacter;
    private SimplePeopleController controller;

    bool FDStopped;

    IEnumerator FD;


    void Awake()
    {
        // An object tagged "Player" must exist when Awake runs; otherwise mainCharacter is null
        // and the next line throws.
        mainCharacter = GameObject.FindGameObjectWithTag("Player");
        controller = mainCharacter.GetComponentInParent<SimplePeopleController>();

    }

    GameObject[] getCount;
    void OnTriggerExit(Collider other)
    {
        // FindGameObjectsWithTag returns only active objects, so tiles already hidden and stacked
        // are not counted.
        getCount = GameObject.FindGameObjectsWithTag("Tile");
        int TileObjectCount = getCount.Length;

        if (other.tag == "Player" && controller.isDead==false) 
        {
            // This caps the live tile count. With 119 tiles one more is spawned; at 120 none is.
            if(TileObjectCount < 120)
            {
                TileManager.Instance.spawnTile();
            }
            
            StartCoroutine(fallDown());
        }
    }

    IEnumerator fallDown()
    {

        yield return new WaitForSeconds(1.25f);

        
        // isDead is checked again after the 1.25 s wait because the player may die during it; in
        // that case the tile is left as it is.
        if (controller.isDead==false)
        {
            // These child indices must exist on the tile. Each is set inactive so the tile goes
            // back to its stack with those children hidden.
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(6).gameObject.SetActive(false);
            transform.GetChild(7).gameObject.SetActive(false);
            transform.GetChild(8).gameObject.SetActive(false);
            transform.GetChild(9).gameObject.SetActive(false);
            transform.GetChild(10).gameObject.SetActive(false);
            transform.GetChild(16).gameObject.SetActive(false);
            transform.GetChild(18).gameObject.SetActive(false);
            transform.GetChild(19).gameObject.SetActive(false);
            transform.GetChild(20).gameObject.SetActive(false);
            transform.GetChild(21).gameObject.SetActive(false);

            // Only tiles named exactly "leftTile" or "topTile" are hidden and pushed. A tile with
            // any other name, such as "leftTile(Clone)", stays active and is not stacked.
            switch (gameObject.name)
                {
                    case "leftTile":
                        gameObject.SetActive(false);
                        TileManager.Instance.getLeftTiles.Push(gameObject);
                        break;
                    case "topTile":
                        gameObject.SetActive(false);
                        TileManager.Instance.getTopTiles.Push(gameObject);
                        break;
                }

            }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
