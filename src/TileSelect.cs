/*
 * Shows exactly one of the object's first three children, picked at random with equal odds, and
 * hides the other two, so the object needs at least three children. The same pick runs in Awake,
 * OnEnable and Start. A newly created object can therefore be re-rolled up to three times before
 * its first frame, and a pooled tile gets a fresh look each time it is activated again.
 */
using UnityEngine;

public class TileSelect : MonoBehaviour
{

    void Start()
    {
        // The integer Random.Range excludes 3, so tile is 0, 1 or 2 and one branch always runs.
        int tile = Random.Range(0, 3);
        if (tile == 0)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
        }
        else if (tile == 1)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(false);
        }
        else if(tile == 2)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs once, when the object is first initialised, and makes the same random pick as Start.
    /// </summary>
    void Awake()
    {
        int tile = Random.Range(0, 3);
        if (tile == 0)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
        }
        else if (tile == 1)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(false);
        }
        else if (tile == 2)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs every time the object becomes active, for example when spawnTile activates a pooled
    /// tile, so reused tiles change their visible child.
    /// </summary>
    void OnEnable()
    {
        int tile = Random.Range(0, 3);
        if (tile == 0)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
        }
        else if (tile == 1)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(false);
        }
        else if (tile == 2)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(true);
        }
    }
}
