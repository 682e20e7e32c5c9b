/*
 * Chooses which item objects on a tile are shown each time the tile is enabled. The choice uses
 * score and health from TileManager.Instance.simplePeopleController plus several random rolls.
 * Steps run in order: pick one of two alternates by score band, consume TileManager's one-shot
 * spawnEnable request, roll 0–19 for a special item, then roll separately for items 4 or 5 and
 * item 10. OnEnable fires on every reactivation of the tile, and later steps can overwrite earlier
 * ones on the same index. Items not touched in a run keep their previous state.
 */
using UnityEngine;

public class TileItemSpawn : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject[] Items;

    /// <summary>
    /// Despite its name, this is compared against health, not score, in the rand 13–15 branch: by
    /// default it allows the pack when health is 10 or below.
    /// </summary>
    [SerializeField]
    private int HealthPak2SpawnScore = 10;
    void Start()
    {
        
    }

    void OnEnable()
    {

        // The bands alternate, showing exactly one of items 22 and 23. Below 20 shows 22, 20–49
        // shows 23, 50–149 shows 22, 150–249 shows 23, 250–499 shows 22, 500–549 shows 23, 550–649
        // shows 22, 650–699 shows 23, and 700 or more shows 22. For example, a score of 160 shows
        // 23 and hides 22.
        if (TileManager.Instance.switchTileInGame == true)
        {
            if (TileManager.Instance.simplePeopleController.score < 20)
            {
                Items[22].SetActive(true);
                Items[23].SetActive(false);
            }
            else if (TileManager.Instance.simplePeopleController.score >= 20 && TileManager.Instance.simplePeopleController.score < 50)
            {
                Items[22].SetActive(false);
                Items[23].SetActive(true);
            }
            else if (TileManager.Instance.simplePeopleController.score >= 50 && TileManager.Instance.simplePeopleController.score < 150)
            {
                Items[22].SetActive(true);
                Items[23].SetActive(false);
            }
            else if (TileManager.Instance.simplePeopleController.score >= 150 && TileManager.Instance.simplePeopleController.score < 250)
            {
                Items[22].SetActive(false);
                Items[23].SetActive(true);
            }
            else if (TileManager.Instance.simplePeopleController.score >= 250 && TileManager.Instance.simplePeopleController.score < 500)
            {
                Items[22].SetActive(true);
                Items[23].SetActive(false);
            }
            else if (TileManager.Instance.simplePeopleController.score >= 500 && TileManager.Instance.simplePeopleController.score < 550)
            {
                Items[22].SetActive(false);
                Items[23].SetActive(true);
            }
            else if (TileManager.Instance.simplePeopleController.score >= 550 && TileManager.Instance.simplePeopleController.score < 650)
            {
                Items[22].SetActive(true);
                Items[23].SetActive(false);
            }
            else if (TileManager.Instance.simplePeopleController.score >= 650 && TileManager.Instance.simplePeopleController.score < 700)
            {
                Items[22].SetActive(false);
                Items[23].SetActive(true);
            }
            else
            {
                Items[22].SetActive(true);
                Items[23].SetActive(false);
            }
        }

        // When set, the request is honoured by the first tile enabled: it shows item 19, hides 1,
        // 16, 8 and 3, resets TileManager's timer, and clears the flag so later tiles skip this.
        if (TileManager.Instance.spawnEnable == true)
        {

            
            
            
                Items[19].SetActive(true);
                Items[1].SetActive(false);
            Items[16].SetActive(false);
            Items[8].SetActive(false);
            Items[3].SetActive(false);
            TileManager.Instance.timer = 0.0f;
            TileManager.Instance.spawnEnable = false;


        }
        else
        {
            // Item 3 starts hidden here and is shown again only by a roll of 2 or 3 below.
            Items[3].SetActive(false);

        }

        if (TileManager.Instance.simplePeopleController.score >= 0)
        {
            // Random.Range with int arguments excludes the upper bound, giving 0–19 at 1/20 each.
            // Rolls 6, 10, 17 and 18 match no branch and change nothing.
            int rand = Random.Range(0, 20);
            if (rand == 0)
            {
                // A roll of 0 shows item 1 and hides 16, 19 and 8, which can undo the item 19 just
                // shown for a spawnEnable request.
                Items[1].SetActive(true);
                Items[16].SetActive(false);
                Items[19].SetActive(false);
                Items[8].SetActive(false);
            }
            else if (rand == 1||rand ==16)
            {
                // This branch is taken on a roll of 1 or 16, a 1-in-10 chance. Item 2 needs a
                // score above 20, and item 9 is added above 300.
                if (TileManager.Instance.simplePeopleController.score > 20)
                {
                    Items[2].SetActive(true);
                    if (TileManager.Instance.simplePeopleController.score > 300)
                    {
                        Items[9].SetActive(true);
                    }
                }
            }
            else if (rand == 2 || rand==3)
            {
                Items[3].SetActive(true);
            }
            else if (rand == 19)
            {
                Items[6].SetActive(true);
            }
            else if (rand == 4)
            {
                Items[7].SetActive(true);
            }
            else if (rand == 5)
            {
                // The score must be strictly greater than TileManager's threshold. When it is,
                // item 8 replaces items 1, 16 and 19.
                if (TileManager.Instance.simplePeopleController.score > TileManager.Instance.item8SpawnScore)
                {
                    Items[8].SetActive(true);
                    Items[1].SetActive(false);
                    Items[16].SetActive(false);
                    Items[19].SetActive(false);
                }

            }
            else if (rand == 7)
            {
                if (TileManager.Instance.simplePeopleController.score > 200)
                {
                    Items[9].SetActive(true);
                }

            }
            else if(rand == 8)
            {
                Items[18].SetActive(true);
            }
            else if(rand == 9)
            {
                // The inner roll gives 0–4, so with a score above 30 item 17 appears with chance
                // 1/20 × 1/5 = 1% per tile. On other first rolls, item 17 keeps whatever state it
                // had.
                int rand2 = Random.Range(0, 5);
                if (rand2==1 && TileManager.Instance.simplePeopleController.score > 30)
                {
                    Items[17].SetActive(true);

                }
                else
                {
                    Items[17].SetActive(false);
                }
               
            }
            else if (rand == 11) 
            {
                if(TileManager.Instance.simplePeopleController.score > TileManager.Instance.item20SpawnScore)
                {
                    Items[20].SetActive(true);
                }
                else
                {
                    Items[20].SetActive(false);
                }
                
            }
            else if (rand == 12 &&
                TileManager.Instance.simplePeopleController.health <= TileManager.Instance.mediPackStartScore 
                && TileManager.Instance.simplePeopleController.health > 0)
            {
                // A roll of 12 shows the medipack only when health is above 0 and at most
                // mediPackStartScore; otherwise that roll shows nothing.
                Items[21].SetActive(true);

            }
            else if (rand == 13 || rand == 14 || rand == 15)
            {
                // This happens on rolls 13–15, a 3-in-20 chance, when health is in (0,
                // HealthPak2SpawnScore]. The null check skips an unassigned slot, but Items still
                // needs at least 25 entries for the index to be valid.
                if (TileManager.Instance.simplePeopleController.health <= HealthPak2SpawnScore && TileManager.Instance.simplePeopleController.health > 0 && Items[24] != null)
                {
                    Items[24].SetActive(true);
                }
            }
        }


        // The roll gives 0–5: item 4 shows on 0 and item 5 on 1, so at most one of the two is
        // shown and both are hidden four times in six.
        int rand1 = Random.Range(0, 6);
        if (rand1 == 0)
        {
            Items[4].SetActive(true);
            Items[5].SetActive(false);
        }
        else if (rand1 == 1)
        {
            Items[4].SetActive(false);
            Items[5].SetActive(true);
        }
        else
        {
            Items[4].SetActive(false);
            Items[5].SetActive(false);
        }


        // Item 10 shows only when the 0–9 roll equals 2, a 1-in-10 chance; otherwise it is hidden.
        int rand3 = Random.Range(0, 10);
        if (rand3 == 2)
        {
            Items[10].SetActive(true);
        }
        else
        {
            Items[10].SetActive(false);
        }
    }
}
