/*
 * Drives a zombie that chases the police object until they touch, then marks the police killed and
 * deactivates itself 3 s later. Each Update moves it straight at the police at a speed tied to the
 * GhostScript's speed. The zombie body appears once score passes 15.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZombieScript3 : MonoBehaviour {

	public Transform Mytransform;
	public GameObject mainCharacter;
	public GameObject police;
    public Transform policetransform;
    public float zombieMaxSpeed = 13f;
    public float zombieMaxSpeed2 = 20f;
    public float timeBetweenAttacks = 0.5f;
	public float minDistance = 1f;	
    private float speed;
    private float maxSpeed;
	private float timer;
	public Animator animator;
	private bool gamePlaying;
    public bool killed;
    public SimplePeopleController controller;
    public GhostScript ghostScript;

    public GameObject particleSys;

    WaitForSeconds longWait = new WaitForSeconds(3);

    private float distance;
    public GameObject ZamBody;

    public Rigidbody rigidBody;

    void Awake ()
	{
        speed = 0f;
    }

    void Start ()
    {
        speed = 0f;
        ZamBody.SetActive(false);
    }

	void Update ()
    {
        // Squared distance, so the threshold of 10 below means about 3.2 units.
        distance = (Mytransform.position - policetransform.position).sqrMagnitude;

        if ((controller.isPlaying) && (!killed))
		{
            // Up to score 25, the zombie sprints at zombieMaxSpeed + 5 (18 by default) until
            // within range, then trails at 1 under the police speed. After that it closes at 2
            // over the police speed.
            if (controller.score <= 25)
            {
                if (distance > 10f)
                {
                    speed = zombieMaxSpeed + 5f;
                } else
                {
                    speed = ghostScript.speed - 1f;
                }
            }
            else
            {
                speed = ghostScript.speed + 2f;
            }

            animator.Play("Zombie_Walk");
            Mytransform.position = Vector3.MoveTowards(Mytransform.position, policetransform.position, speed * SimplePeopleController.GlobalSmoothDeltaTime);
            Mytransform.LookAt(policetransform.position);
        }
        else {
            if (controller.fallDeath)
            {
                rigidBody.isKinematic = false;
            }
            // When stopped, a fall death hands the body to physics, and MoveTowards with speed 0
            // leaves the position unchanged.
            speed = 0f;
            Mytransform.position = Vector3.MoveTowards(Mytransform.position, policetransform.position, speed * SimplePeopleController.GlobalSmoothDeltaTime);
        }

        if (controller.score > 15)
        {
            ZamBody.SetActive(true);
        }
        
    }

    IEnumerator turnOff()
    {
        yield return longWait;
        gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Police"))
        {
            killed = true;
            speed = 10f;
            // pkilled is the flag ZombieScript reads from a GhostScript to switch its target to
            // the player and trigger its transformation.
            ghostScript.pkilled = true;
            StartCoroutine(turnOff());
        }
    }
}
