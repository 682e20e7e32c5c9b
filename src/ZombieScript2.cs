/*
 * Drives a zombie that runs at the player when the player comes close, pauses when another enemy
 * bumps it, and bites on a timer while touching the player. Awake snapshots the controller's fork
 * flag, score and health, then rolls a speed, an aggro radius and a sideways z offset. Each Update
 * compares the squared distance to the player with those radii to pick an animation, a speed and a
 * physics mode. OnTriggerEnter sets the bumped and attack flags that Update reads, and a fork or
 * hammer hit removes the zombie. After the player dies the zombie backs off, or after a fall death
 * it chases at a fixed 5 units/s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZombieScript2 : MonoBehaviour {
  
  public Transform Mytransform;
  public GameObject mainCharacter;
  public SimplePeopleController controller;
  private float speed2;
  public float speed = 0.5f;
  public float regularSpeed = 5f;
  public float maxSpeed = 8f;
  public float minSpeed = 8f;
  public Animator animator;
  private bool gamePlaying;
  public bool haveFork2;
  public bool bumped;
  /// <summary>
  /// These are squared distances: 5, 15 and 25 mean radii of about 2.2, 3.9 and 5 units.
  /// </summary>
  public float distance1a = 5f;
  public float distance1b = 15f;
  public float distance1c = 25f;
  public float speedOffset = 1f;
  public int speedUpStartScore = 100;
  public int speedUpStartScore2 = 200;
  public GameObject ZamBody;
  /// <summary>
  /// The inspector value is a half-width; Awake and Start replace it with the rolled offset added
  /// to the player's z.
  /// </summary>
  public float targetOffset;
  private Vector3 targetLocation;
  private Vector3 targetLocation2;
  /// <summary>
  /// Squared distance to the player, so every threshold compared with it is squared too.
  /// </summary>
  public float distance;
  public float distance1;
  public float distance1d;
  /// <summary>
  /// Squared bite range: 2 with a fork (about 1.41 units), else 1.5 (about 1.22). It stays 0 until
  /// the first Update sets it.
  /// </summary>
  public float distance2;
  /// <summary>
  /// Snapshot taken in Awake and never refreshed here, so the speed tiers use the score at spawn.
  /// </summary>
  private int score;
  private float health;
  private Text healthText;

  public float timeBetweenAttacks = 2f;
  private float timer;

  private bool attack;
  private bool eatPlayerDone;

  private int zDeadRandomNumber;
  private int zAttackRandomNumber;

  public GameObject particleSys;

        public Rigidbody rigidBody;

        void Awake ()
  {
    speed = 0f;
    haveFork2  = controller.haveFork;
    score = controller.score;
    health = controller.health;
    // Float Random.Range: an inspector value of 2 becomes anything from -2 to 2. maxSpeed rolls
    // the same way between minSpeed and maxSpeed, which gives 8 either way with the defaults.
    targetOffset = Random.Range(-targetOffset, targetOffset);
    maxSpeed = Random.Range(minSpeed, maxSpeed);

    // An integer roll of 1 to 3 picks one of the three aggro radii. The roll applies only when the
    // spawn score is over 200; otherwise the smallest radius is used.
    int d1 = Random.Range(1, 4);

    switch (d1)
    {
        case 1:
            distance1d = distance1a;
            break;

        case 2:
            distance1d = distance1b;
            break;

        case 3:
            distance1d = distance1c;
            break;
    }

    if (score <= 200)
    {
        distance1 = distance1a;
    } else if (score > 200)
    {
        distance1 = distance1d;
    }

    zDeadRandomNumber = Random.Range(1, 3);
    // 1 to 3, choosing the walk, run or attack animation while the player is within distance1.
    zAttackRandomNumber = Random.Range(1, 4);
}

        void Start ()
	{
        ZamBody.SetActive(true);
        // Rolls again from the Awake result, skewed forward by 1: an Awake value of 1.2 becomes
        // something in -1.2 to 2.2.
        targetOffset = Random.Range(-targetOffset, targetOffset + 1f);
    }

	void Update()
    {
        distance = (Mytransform.position - mainCharacter.transform.position).sqrMagnitude;

        // A fall death leaves the animation untouched. Otherwise the zombie walks until
        // EatPlayer's 2 s wait sets eatPlayerDone, then holds a dead animation.
        if (controller.health <= 0f)
        {
            if (controller.fallDeath)
            {
            }
            else if (!eatPlayerDone)
            {
                StartCoroutine (EatPlayer());
                animator.Play("Zombie_Walk");
            }
            else
            {
                switch (zDeadRandomNumber)
                {
                    case 1:
                        animator.Play("zombie_attack_00");
                        break;

                    case 2:
                        animator.Play("Zombie_Idle");
                        break;
                }               
            }
        } else if ((distance < distance1) && (controller.health > 0f))
            {
                switch (zAttackRandomNumber)
                {
                    case 1:
                        animator.Play("Zombie_Walk");
                        break;

                    case 2:
                        animator.Play("zombie_run");
                        break;

                    case 3:
                        animator.Play("zombie_attack_00");
                        break;
                }
            }

        timer += Time.deltaTime;

        // distance2 is set below, so this check uses last frame's bite range; attack comes from
        // OnTriggerEnter.
        if((timer >= timeBetweenAttacks) && (distance < distance2) && (attack) && (controller.health > 0f))
        {
            Attack();
        }

            if (haveFork2)
            {
                distance2 = 2f;
            }
            else
            {
                distance2 = 1.5f;
            }

            // Beyond distance1 + 15 (20 squared, about 4.5 units, at the default) or inside bite
            // range, the zombie stops and hands its body to physics.
            if ((distance > (distance1 + 15f)) || (distance < distance2))
            {
                if (!controller.fallDeath)
                {
                    speed = 0;
                    rigidBody.isKinematic = false;
                }
            }
            else
            {
                rigidBody.isKinematic = true;

                if (controller.health <= 0f)
                {
                    rigidBody.isKinematic = false;

                }
                else if (bumped)
                {   
                    // A bump costs exactly one frame of movement, because bumped is cleared here.
                    speed = 0f;
                    bumped = false;
                } else if (score < speedUpStartScore)
                {
                    speed = maxSpeed;
                } else if ((score >= speedUpStartScore) && (score < speedUpStartScore2))
                {
                    speed = maxSpeed + speedOffset;
                }
                else if (score >= speedUpStartScore2)
                {
                    speed = maxSpeed + (2 * speedOffset);
                }

                // Keeps the zombie's own height so it doesn't tilt toward the player's y, and
                // shifts z by the rolled offset.
                targetLocation = new Vector3 (mainCharacter.transform.position.x, Mytransform.position.y, mainCharacter.transform.position.z + targetOffset);

                if ((controller.health > 0f) && (!controller.fallDeath))
                {
                    Mytransform.position = Vector3.MoveTowards(Mytransform.position, targetLocation, speed * Time.smoothDeltaTime);
                    Mytransform.LookAt(targetLocation);
                }

                
            }
               

            if ((controller.health <= 0f) && (!controller.fallDeath))
            {
                // A point half a unit back along world -z, which the zombie backs toward after the
                // kill.
                targetLocation2 = new Vector3 (Mytransform.position.x, Mytransform.position.y, Mytransform.position.z - 0.5f);

                // Below the player's minimum y, the zombie sinks 5 units/s along its own down
                // axis, since Translate defaults to local space.
                if (Mytransform.position.y < controller.playerMinYPosition)
                {
                    Mytransform.Translate(Vector3.down * 5f * Time.smoothDeltaTime);
                }
                else if (mainCharacter.transform.position.y > controller.playerMinYPosition)
                {
                    // The zombie backs away at 2 units/s only within squared distance 1.5, about
                    // 1.22 units.
                    if (distance >= 1.5f)
                    {
                        speed2 = 0;
                    }
                    else if ((distance < 1.5) || ((mainCharacter.transform.position.y > 2f) || (Mytransform.position.y < 2f)))
                    {
                        speed2 = 2f;
                        Mytransform.position = Vector3.MoveTowards(Mytransform.position, targetLocation2, speed2 * SimplePeopleController.GlobalSmoothDeltaTime);
                        Mytransform.LookAt(targetLocation2);
                    } else
                    {
                        speed2 = 0;
                    }
                } 
            }
            else if (!controller.fallDeath)
            {
                // The body is hidden whenever local y leaves the 1.2 to 2.7 band.
                if((base.transform.localPosition.y > 2.7) || (base.transform.localPosition.y < 1.2))
                {
                    ZamBody.SetActive(false);
                } else
                {
                    ZamBody.SetActive(true);
                }
            } else
            {
                // 45 squared is about 6.7 units. Beyond it, a zombie above the player's minimum y
                // levels its pitch and holds a dead animation, while one below keeps chasing.
                if (distance > 45f)
                {
                    
                 if (Mytransform.position.y > controller.playerMinYPosition)
                     {
                        speed2 = 0f;
                        Mytransform.eulerAngles = new Vector3(0f, Mytransform.eulerAngles.y, Mytransform.eulerAngles.z);

                        switch (zDeadRandomNumber)
                        {
                            case 1:
                                animator.Play("zombie_attack_00");
                                break;

                            case 2:
                                animator.Play("Zombie_Idle");
                                break;
                        }
                    }
                    else
                    {
                        animator.Play("zombie_attack_00");
                        speed = 5f;
                        Mytransform.position = Vector3.MoveTowards(Mytransform.position, mainCharacter.transform.position, speed * Time.smoothDeltaTime);
                        Mytransform.LookAt(mainCharacter.transform.position);
                    }
                } else
                {
                    animator.Play("zombie_attack_00");
                    speed = 5f;
                    Mytransform.position = Vector3.MoveTowards(Mytransform.position, mainCharacter.transform.position, speed * Time.smoothDeltaTime);
                    Mytransform.LookAt(mainCharacter.transform.position);
                }
            }
            
    }

  void OnTriggerEnter (Collider other)
  {
    // Another enemy sets bumped, which pauses movement for one frame.
    if (other.gameObject.CompareTag ("Enemy") || (other.gameObject.CompareTag("EnemyBoss")))
    {
        bumped = true;
    } else if ((other.gameObject.CompareTag("Fork")) || (other.gameObject.CompareTag("Hammer")))
    {
                if (GameController.instance.isSoundEffectOn)
                {
                    controller.ZombieHurtSound();
                }
                
                GameObject laserEffect = LaserPoolerScript.current.GetPooledObject();

                if (laserEffect != null)
                {
                    laserEffect.transform.position = Mytransform.position;
                    laserEffect.transform.rotation = Mytransform.rotation;
                    laserEffect.SetActive(true);
                }
                
        // A kill by fork or hammer pays one coin and removes this zombie by deactivating it.
        controller.goldCoinCount += 1;
        controller.goldCoinInGameText.text = controller.goldCoinCount + string.Empty;
        gameObject.SetActive(false);
    }
    else if ((other.gameObject.CompareTag ("Player")) && (controller.health > 0f))
    {
        // Stays true until a trigger with an unlisted tag enters and clears it.
        attack = true;
    } else
    {
        bumped = false;
        attack = false;
    }
  }

    /// <summary>
    /// Two seconds of post-death walking before the held dead animation.
    /// </summary>
    IEnumerator EatPlayer()
    {
        yield return new WaitForSeconds(2);
        eatPlayerDone = true;
    }

        void Attack ()
	{
        // Timer and speed reset even when a shield or growBig blocks the damage, so blocked bites
        // also wait timeBetweenAttacks.
        timer = 0f;
		speed = 0.1f;

        if (!controller.haveShield && !controller.growBig)
        {
            if (GameController.instance.isSoundEffectOn)
            {
                GameObject hurtSound = PlayerHurtSoundPoolerScript.current.GetPooledObject();

                // An empty sound pool skips only the sound; the damage is still applied.
                if (hurtSound != null)
                {
                    hurtSound.transform.position = Mytransform.position;
                    hurtSound.transform.rotation = Mytransform.rotation;
                    hurtSound.SetActive(true);
                }
            }

            // Each bite costs 5 health, and obstacleHit is set on the controller.
            controller.health -= 5f;
            controller.healthSlider.value = controller.health;
            controller.obstacleHit = true;

        }

    }
}
