/*
 * Recycles a tile once no camera renders it. It first asks TileManager for one new tile. Two
 * seconds later it hides listed item objects and pushes the tile onto the left or top stack
 * according to its name. Both steps are skipped while GameplayControllerLanvodex reports game
 * over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TileCollider : MonoBehaviour
{
    const float fallDelay = 0.5f;

    public GameObject mainCharacter;
    private SimplePeopleController controller;

    bool FDStopped;

    public GameObject[] Items;

    void Awake()
    {

    }


    /// <summary>
    /// A single WaitForSeconds instance is shared by every fallDown run on this tile, so no new one
    /// is allocated per recycle.
    /// </summary>
    WaitForSeconds longWait = new WaitForSeconds(2.0f);

    void OnBecameInvisible()
    {
        if (!GameplayControllerLanvodex.instance.gameOver)
        {
            // There is no tile-count limit here: every tile leaving view requests exactly one new
            // tile.
            TileManager.Instance.spawnTile();
            StartCoroutine(fallDown());
        }
    }

    IEnumerator fallDown()
    {
        yield return longWait;


        if (!GameplayControllerLanvodex.instance.gameOver)
            {

            // Items must have at least 25 entries, since index 24 is also set inactive below.
            Items[1].SetActive(false);
            Items[2].SetActive(false);
            Items[6].SetActive(false);
            Items[7].SetActive(false);
            Items[8].SetActive(false);
            Items[9].SetActive(false);
            Items[10].SetActive(false);
            Items[16].SetActive(false);
            Items[18].SetActive(false);
            Items[19].SetActive(false);
            Items[20].SetActive(false);
            Items[21].SetActive(false);

            Items[24].SetActive(false);

            // Tiles not named exactly "leftTile" or "topTile" keep their items hidden but stay
            // active and are not stacked.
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
}
