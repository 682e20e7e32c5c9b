/*
 * Turns the character between facing forward and facing left on each mouse click while the parent
 * SimplePeopleController reports positive health. It also watches that controller's turnOffPlayer
 * flag. When the flag is set, it hides every child, spawns a particle effect that is destroyed
 * after two seconds, and clears the flag. It then runs moveZambie, which resizes the character,
 * shows the first child again and switches the animator to zombie idle and walk states.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedTrialPlayerController2 : MonoBehaviour
{

    private SimplePeopleController controller;
    public Animator animator2;
    private Vector3 direction;

    public GameObject particleSys5;

    // Start is called before the first frame update
    void Start()
    {
        controller = GetComponentInParent<SimplePeopleController>();
        // Because direction starts at zero rather than forward, the first click takes the else
        // branch and faces forward (rotation 0). The second click turns left (-90 degrees), and
        // clicks alternate after that.
        direction = Vector3.zero;
        // The first child stays hidden until moveZambie re-enables it.
        transform.GetChild(0).gameObject.SetActive(false);
        animator2.speed = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (controller.health>0 && Input.GetMouseButtonDown(0))
        {
            if (direction == Vector3.forward)
            {
                direction = Vector3.left;
                transform.rotation = Quaternion.Euler(0, -90, 0);

            }
            else
            {
                direction = Vector3.forward;
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
                    
        }

        if (controller.turnOffPlayer == true)
        {
            for (var childIndex = 0; childIndex < this.gameObject.transform.childCount; childIndex++)
            {
                //get the current child gameObject
                var childGameObject = this.gameObject.transform.GetChild(childIndex).gameObject;

                //if that child gameObject is not null
                if (childGameObject != null)
                {
                    //then make that child gameObject inactive
                    childGameObject.SetActive(false);
                }
            }

            GameObject particle = Instantiate(particleSys5, this.transform.position, Quaternion.identity);
            Destroy(particle, 2.0f);

            // Clearing the flag here makes the hide, particle and coroutine steps run once per
            // raise instead of on every frame while the flag stays true.
            controller.turnOffPlayer = false;
            StartCoroutine(moveZambie());
        }
    }

    IEnumerator moveZambie()
    {
        yield return new WaitForSeconds(0.5f);

        // Scale becomes 0.7 unless DisableScalePlus is set, in which case it is reset to 1.
        if (controller.DisableScalePlus == false)
        {
            transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
        else
        {
            transform.localScale = Vector3.one;
        }

        transform.GetChild(0).gameObject.SetActive(true);

        animator2.Play("Zombie_Idle");

        yield return new WaitForSeconds(1.5f);

        //Start walking
        animator2.Play("Zombie_Walk");
        var speed = 1.5f;
        // The position changes once, by one frame's distance along the current facing. At 60 fps
        // that is 1.5 × 1/60 = 0.025 units.
        transform.position += transform.forward * Time.deltaTime * speed;
        yield return new WaitForSeconds(0.5f);

        speed = 0;
    }
}
