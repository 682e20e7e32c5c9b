/*
 * Drives a player figure: while the parent controller reports play, each left click toggles its
 * heading between forward and left; when the controller raises turnOffPlayer, it hides its
 * children, spawns a particle effect destroyed after two seconds, clears the flag and starts a
 * timed idle-then-walk sequence on the revealed first child.
 */
using UnityEngine;
using System.Collections;

public class SimplePeopleController2 : MonoBehaviour
{
  private SimplePeopleController controller;
  public Animator animator2;

  private Vector3 direction;
  public GameObject particleSys5;

  Transform MyTransform;
  Transform ZTransform;

  public SimplePeopleController2()
  {
  }

  void Awake()
  {
    MyTransform = transform;
    // The first child is cached and hidden here, and moveZambie re-enables it later.
    ZTransform = transform.GetChild(0);
    ZTransform.gameObject.SetActive(false);

  }

  void Start()
  {
    controller = GetComponentInParent<SimplePeopleController>();
    direction = Vector3.zero;
    animator2.speed = 1f;
  }

  void Update()
  {
    if (controller.isPlaying)
    {
      if (Input.GetMouseButtonDown(0)) {
        // Any heading other than forward, including the initial zero, becomes forward, so the
        // first click faces forward.
        if (direction == Vector3.forward) {
          direction = Vector3.left;
          MyTransform.localRotation = Quaternion.Euler(0f, -90f, 0f);
        }
        else {
          direction = Vector3.forward;
          MyTransform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        }
      }
    }

    if (controller.turnOffPlayer) {
      for (int i = 0; i < MyTransform.childCount; i++) {
        GameObject childGo = MyTransform.GetChild(i).gameObject;
        if (childGo != null) {
          childGo.SetActive(false);
        }
      }
      GameObject particle = Instantiate(particleSys5, MyTransform.position, Quaternion.identity);
      Destroy(particle, 2f);
      // Clearing the flag stops the next frame from repeating the effect and restarting the
      // coroutine.
      controller.turnOffPlayer = false;
      StartCoroutine(moveZambie());
    }
	}



  IEnumerator moveZambie() {
    yield return new WaitForSeconds(0.5f);
    ZTransform.gameObject.SetActive(true);

    animator2.Play("Zombie_Idle");
    yield return new WaitForSeconds(1.5f);
    animator2.Play("Zombie_Walk");

    float speed = 1.5f;
    MyTransform.position += MyTransform.forward * SimplePeopleController.GlobalSmoothDeltaTime * speed;

    yield return new WaitForSeconds(0.5f);

  }


}
