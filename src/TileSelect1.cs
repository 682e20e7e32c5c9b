/*
 * Shows child 0 while the player's score is under 20 and child 1 from 20 upward, choosing again
 * each time the object is enabled.
 */
using UnityEngine;

public class TileSelect1 : MonoBehaviour
{
    SimplePeopleController controller;
    [SerializeField]
    GameObject mainCharacter;
    // Use this for initialization
    void Start ()
    {
        // Caches the controller from the serialized character.
        controller = mainCharacter.GetComponent<SimplePeopleController>();

    }
    void OnEnable()
    {
        // OnEnable can run before Start, so the controller is looked up here if Start has not
        // cached it yet.
        if (controller == null)
            controller = mainCharacter.GetComponent<SimplePeopleController>();
        if (controller.score < 20)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
        }
    }
}
