/*
 * Deactivates this platform six seconds after it stops being rendered by any camera, unless the
 * player was already dead when it became invisible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartPlatformTurnOff : MonoBehaviour
{
    public GameObject[] objectTurnOff;
    public GameObject mainCharacter;
     private SimplePeopleController controller;
    // Start is called before the first frame update
    void Start()
    {
        // mainCharacter must be assigned and must carry SimplePeopleController on itself, not on a
        // parent.
        controller = mainCharacter.GetComponent<SimplePeopleController>();

    }

    void OnBecameInvisible()
    {
        if (!controller.isDead)
        {
            StartCoroutine(TurnOff());
        }
    }

    IEnumerator TurnOff()
    {
        // isDead is not checked again after the wait, so the platform turns off even if the player
        // dies in those six seconds.
        yield return new WaitForSeconds(6f);

        gameObject.SetActive(false);
    }
}
