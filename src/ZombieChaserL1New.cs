/*
 * Moves a chaser toward a target every frame and, once its attack mode is on, damages the player
 * when close. Update first picks the target: the police transform, or the main character once
 * ghostScript.pkilled is set with attack mode on or the score is above 30. It then starts the
 * timed attack coroutine, toggles approach phases on timer2, picks a speed from score bands and
 * the current stand-off distance, and moves and turns toward the target. Last it chooses an
 * animation, or a death sequence once controller.health reaches zero. Attack takes coins and
 * health from the shared controller and re-rolls the approach intervals that Update later copies
 * into timeBetweenApproach.
 */
using UnityEngine;
using System.Collections;

public class ZombieChaserL1New : MonoBehaviour
{
    public Transform Mytransform;
    public GameObject mainCharacter;
    public Transform mainCharacterTransform;
    public SimplePeopleController controller;
    public Rigidbody rigidBody;
    public GameObject particleSysBlack;

    /// <summary>
    /// Units per second handed to MoveTowards; Update recomputes it each frame from the score bands
    /// before moving.
    /// </summary>
    private float speed;
    private float speed2;
    private float maxSpeed;
    /// <summary>
    /// Stand-off distance for this frame: minDistance2 normally, or minDistance or minDistance4
    /// during an approach phase once the score passes StartApproachScore.
    /// </summary>
    private float minDistance3;

    public float zombieMaxSpeed = 13f;
    public float timeBetweenAttacks = 0.5f;
    public float minDistance = 1f;
    public float minDistance2 = 5f;
    public float minDistance4 = 1f;
    /// <summary>
    /// Added to zombieMaxSpeed only while the target is farther than minDistance3, so the chaser
    /// closes gaps faster than it holds position.
    /// </summary>
    public float chaseSpeedOffset = 3f;

    /// <summary>
    /// Seconds since the last attack began; PlayZambieAttackAnimation resets it, and Update
    /// compares it with timeBetweenAttacks.
    /// </summary>
    private float timer;
    public Animator animator;
    private bool gamePlaying;
    private bool stopFollow;
    /// <summary>
    /// Update sets this once when attack mode starts, and nothing in this class clears it, so the
    /// body swap and particle happen a single time.
    /// </summary>
    private bool activateAttack;
    /// <summary>
    /// True from the start of an attack until 0.3 s later, which keeps a second attack coroutine
    /// from starting in the meantime.
    /// </summary>
    public bool attacking;
    /// <summary>
    /// True for 0.4 s per attack; while it is set, speed copies controller.speed so the chaser
    /// keeps pace with the player.
    /// </summary>
    public bool attackMaintainSpeed;
    public GameObject ZamBody;
    public GameObject ZamUpperBody;
    public GameObject police;
    public Transform policetransform;
    public GhostScript ghostScript;

    private Vector3 characterPosition;
    /// <summary>
    /// Distance to the current target: the real distance when following the main character, the
    /// squared distance when following the police transform; both are compared with the same
    /// thresholds.
    /// </summary>
    public float distance;
    public float playerDistance;
    public float pDistance;

    public GameObject particleSys;

    public UnityEngine.UI.Image damageImage;
    public float flashSpeed = 5f;
    public Color flashColour = new Color(1f, 0f, 0f, 120f / 255f);
    /// <summary>
    /// Attack sets this and every Update clears it, so the flash colour shows for one frame and
    /// then fades.
    /// </summary>
    private bool damaged;

    /// <summary>
    /// approaching and stopApproaching alternate: after the first switch exactly one is true, and
    /// each switch resets timer2.
    /// </summary>
    private bool approaching;
    private bool stopApproaching;
    public float timeBetweenApproach = 10f;
    /// <summary>
    /// Re-rolled in Attack; with timeBetweenApproach1A at 2, Random.Range(1, 2) always gives 1.
    /// </summary>
    private float timeBetweenApproach1 = 2f;
    public int timeBetweenApproach1A = 2;
    private float timeBetweenApproach2 = 3f;
    public int timeBetweenApproach2A = 3;
    public float timeBetweenApproach3 = 4f;
    public float timeBetweenApproach3A = 4f;
    public float timeBetweenStopApproach = 1f;
    public float attackDuration = 1f;
    private int TBARandom3;
    private int TBARandom2;
    private int TBARandom1;
    private float timer2;
    private float timer3;
    /// <summary>
    /// Above this score an approach phase shrinks minDistance3, pulling the chaser in close enough
    /// to attack.
    /// </summary>
    public int StartApproachScore = 100;
    private int ApproachAnimRandom;
    private bool eatPlayerDone;
    /// <summary>
    /// The int overload of Random.Range excludes the upper bound, so this is 1 or 2; it picks the
    /// pose used after the player dies.
    /// </summary>
    private int zDeadRandomNumber;
    /// <summary>
    /// Reused by becomeZambie (0.25 s) and EatPlayer (1 s).
    /// </summary>
    private WaitForSeconds Wait = new WaitForSeconds(0.25f);
    private WaitForSeconds Wait2 = new WaitForSeconds(1f);

    private void Awake()
    {
        speed = 0f;
        zDeadRandomNumber = Random.Range(1, 3);
    }

    private void Start()
    {
        speed = 0f;
        characterPosition = policetransform.position;
        pDistance = Vector3.Distance(policetransform.position, Mytransform.position);
        minDistance3 = minDistance2;
        eatPlayerDone = false;
        ZamBody.SetActive(false);
    }

    private void Update()
    {
        // Every timer here advances by SimplePeopleController.GlobalSmoothDeltaTime, not by
        // Time.deltaTime.
        timer += SimplePeopleController.GlobalSmoothDeltaTime;
        // At scores 31 to 40 the target is already the main character, but unless
        // ghostScript.pkilled is set, attack mode stays off until the score passes 40.
        if ((ghostScript.pkilled && activateAttack) || controller.score > 30)
        {
            playerDistance = Vector3.Distance(mainCharacterTransform.position, Mytransform.position);
            characterPosition = new Vector3(mainCharacterTransform.position.x, mainCharacterTransform.position.y, mainCharacterTransform.position.z);
            distance = playerDistance;
        }
        else
        {
            // sqrMagnitude skips the square root, so the stored value is squared: a chaser 2 units
            // away gives 4.
            pDistance = (Mytransform.position - policetransform.position).sqrMagnitude;
            characterPosition = policetransform.position;
            distance = pDistance;
        }
        // An attack starts only if the cooldown has elapsed, the target is within minDistance,
        // attack mode is on, the player is alive and no attack is running.
        if ((timer >= timeBetweenAttacks) && (distance < minDistance) && (activateAttack) && controller.health > 0 && !attacking)
        {
            attacking = true;
            StartCoroutine(PlayZambieAttackAnimation());
        }

        // With attackDuration at 1, an approach phase lasts 3 s from score 200 and 2 s below it.
        if (controller.score >= 200)
        {
            timeBetweenStopApproach = 2f + attackDuration;
        }
        else
        {
            timeBetweenStopApproach = 1f + attackDuration;
        }

        timer2 += SimplePeopleController.GlobalSmoothDeltaTime;
        timer3 += SimplePeopleController.GlobalSmoothDeltaTime;

        // After timeBetweenApproach seconds without approaching, a phase begins and rolls its
        // animation; after timeBetweenStopApproach seconds it ends. The else keeps both switches
        // from firing in one frame.
        if ((timer2 >= timeBetweenApproach) && (!approaching))
        {
            timer2 = 0f;
            approaching = true;
            stopApproaching = false;
            // Integer range 1 to 3; cases 1 and 3 both play zombie_attack_00, so that clip has two
            // chances in three.
            ApproachAnimRandom = Random.Range(1, 4);
        }

        else if ((timer2 >= timeBetweenStopApproach) && (!stopApproaching))
        {
            timer2 = 0f;
            approaching = false;
            stopApproaching = true;
        }

        if (controller.isPlaying)
        {
            gamePlaying = true;
        }

        else
        {
            gamePlaying = false;
        }

        if (gamePlaying)
        {
            // The chaser moves only while the player's speed is above 1 and the chaser is above y
            // = 0; otherwise it stands still.
            if (controller.speed > 1)
            {
                if (transform.position.y > 0f)
                {
                    //change minDistance3 according to approaching and boosted speed
                    //first change minDistance3
                    if (controller.score > StartApproachScore && approaching)
                    {
                        // With a boost active, the pull-in distance is minDistance4 instead of
                        // minDistance; both default to 1.
                        if (controller.accelerate2 || controller.haveNitro)
                        {
                            minDistance3 = minDistance4;
                        }
                        else
                        {
                            minDistance3 = minDistance;
                        }
                    }
                    else
                    {
                        minDistance3 = minDistance2;
                    }

                    //next speed
                    if (attackMaintainSpeed)
                    {
                        speed = controller.speed;
                    }

                    else if (distance > minDistance3)
                    {
                        if ((controller.score >= 280) && (controller.score < 550))
                        {
                            speed = zombieMaxSpeed + chaseSpeedOffset + 2f;
                        }
                        else if ((controller.score >= 550) && (controller.score < 650))
                        {
                            speed = zombieMaxSpeed + chaseSpeedOffset + 4f;
                        }
                        else if (controller.score >= 650)
                        {
                            speed = zombieMaxSpeed + chaseSpeedOffset + 6f;
                        }
                        else
                        {
                            speed = zombieMaxSpeed + chaseSpeedOffset;
                        }
                    }

                    else if (distance < (minDistance - 0.5f))
                    {
                        speed = zombieMaxSpeed / 2f;
                    }

                    else if ((controller.score >= 280) && (controller.score < 550))
                    {
                        speed = zombieMaxSpeed + 2.3f;
                    }
                    else if ((controller.score >= 550) && (controller.score < 650))
                    {
                        speed = zombieMaxSpeed + 4f;
                    }
                    else if (controller.score >= 650)
                    {
                        speed = zombieMaxSpeed + 4.5f;
                    }
                    else if ((controller.score > 40) && (controller.score < 80) && (activateAttack))
                    {
                        speed = zombieMaxSpeed - 1f;
                    }
                    else
                    {
                        speed = zombieMaxSpeed;
                    }
                }

                else
                {
                    speed = 0f;
                }
            }

            else
            {
                speed = 0f;
            }
        }
        else
        {
            speed = 0f;
        }

        if (gamePlaying)
        {
            // MoveTowards stops on the target instead of overshooting when the step is longer than
            // the remaining gap.
            Mytransform.position = Vector3.MoveTowards(Mytransform.position, characterPosition, speed * SimplePeopleController.GlobalSmoothDeltaTime);
            Mytransform.LookAt(characterPosition);
        }

        if (controller.health <= 0f)
        {
            // On a fall death, a chaser 3 or more away and above playerMinYPosition drops under
            // physics and holds a pose; otherwise it keeps closing at 5 units per second.
            if (controller.fallDeath)
            {
                if ((distance >= 3f) && (Mytransform.position.y > controller.playerMinYPosition))
                {
                    speed2 = 0f;
                    rigidBody.isKinematic = false;
                    // Zeroing the x rotation levels the body before gravity takes over.
                    Mytransform.eulerAngles = new Vector3(0f, Mytransform.eulerAngles.y, Mytransform.eulerAngles.z);
                    switch (zDeadRandomNumber)
                    {
                        case 1:
                            animator.Play("zombie_attack_00");
                            break;
                        case 2:
                            animator.Play("Zombie_Idle");
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    speed2 = 5f;
                    animator.Play("zombie_attack_00");
                    Mytransform.position = Vector3.MoveTowards(Mytransform.position, characterPosition, speed2 * SimplePeopleController.GlobalSmoothDeltaTime);
                    Mytransform.LookAt(characterPosition);
                }
            }
            else
            {
                // Without a fall death, the chaser backs away at 0.7 units per second, and a new
                // EatPlayer starts each frame until the first one sets eatPlayerDone 1 s later.
                if (!eatPlayerDone)
                {
                    rigidBody.isKinematic = false;
                    speed2 = 0.7f;
                    animator.Play("Zombie_Walk");
                    Mytransform.position -= Mytransform.forward * SimplePeopleController.GlobalSmoothDeltaTime * speed2;
                    StartCoroutine(EatPlayer());
                }
                else
                {
                    // After that second, the chaser holds still in the pose picked by
                    // zDeadRandomNumber.
                    speed = 0f;
                    switch (zDeadRandomNumber)
                    {
                        case 1:
                            animator.Play("Zombie_Walk");
                            break;
                        case 2:
                            animator.Play("Zombie_Idle");
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        else if (attacking)
        {
            animator.Play("zombie_attack_01");
        }
        else if (approaching && !attacking)
        {
            switch (ApproachAnimRandom)
            {
                case 1:
                    animator.Play("zombie_attack_00");
                    break;
                case 2:
                    animator.Play("Zombie_Walk");
                    break;
                case 3:
                    animator.Play("zombie_attack_00");
                    break;
            }
        }
        else
        {
            speed = 0f;
            animator.Play("Zombie_Walk");
        }
        // The damage image jumps to flashColour in the frame of a hit and otherwise eases toward
        // clear at flashSpeed.
        if (damaged)
        {
            damageImage.color = flashColour;
        }
        else
        {
            damageImage.color = Color.Lerp(damageImage.color, Color.clear, flashSpeed * SimplePeopleController.GlobalSmoothDeltaTime);
        }
        damaged = false;

        // Attack re-rolls both intervals; the one in timeBetweenApproach3 applies while
        // controller.accelerate2 is set.
        if (!controller.accelerate2)
        {
            timeBetweenApproach = timeBetweenApproach1;
        }
        else if (controller.accelerate2)
        {
            timeBetweenApproach = timeBetweenApproach3;
        }

        // The block runs once, because setting activateAttack stops the condition from holding
        // again. The pooled particle appears at the police position, and becomeZambie swaps the
        // bodies 0.25 s later.
        if ((ghostScript.pkilled && !activateAttack) || (controller.score > 40 && !activateAttack))
        {
            activateAttack = true;
            var particle = LaserPoolerScript.current.GetPooledObject();
            // With no pooled particle free, the transformation still starts, without the particle.
            if (particle != null)
            {
                particle.transform.position = policetransform.position;
                particle.SetActive(true);
            }
            StartCoroutine(becomeZambie());
        }

    }

    IEnumerator becomeZambie()
    {
        // After the wait, the police object is hidden and ZamBody shown, which ends the switch
        // started in Update.
        yield return Wait;
        police.SetActive(false);
        ZamBody.SetActive(true);
    }

    IEnumerator EatPlayer()
    {
        yield return Wait2;
        eatPlayerDone = true;
    }

    /// <summary>
    /// Each attack runs on this timeline: at 0 s the cooldown resets and speed matching starts, at
    /// 0.2 s Attack lands, at 0.3 s attacking clears, and at 0.4 s speed matching ends.
    /// WaitForSeconds counts scaled game time.
    /// </summary>
    IEnumerator PlayZambieAttackAnimation()
    {
        timer = 0f;
        attackMaintainSpeed = true;
        yield return new WaitForSeconds(0.2f);
        Attack();
        yield return new WaitForSeconds(0.1f);
        attacking = false;
        yield return new WaitForSeconds(0.1f);
        attackMaintainSpeed = false;
    }

    /// <summary>
    /// With a shield or growBig active, a hit only sets speed; the approach intervals below are
    /// rolled either way.
    /// </summary>
    void Attack()
    {
        if ((!controller.haveShield) && (!controller.growBig))
        {
            speed = 0.1f;
            damaged = true;
            // If no hurt sound is pooled, the hit lands silently.
            if (GameController.instance.isSoundEffectOn)
            {
                var soundPrefab = PlayerHurtSoundPoolerScript.current.GetPooledObject();
                if (soundPrefab != null)
                {
                    soundPrefab.transform.position = Mytransform.position;
                    soundPrefab.transform.rotation = Mytransform.rotation;
                    soundPrefab.SetActive(true);
                }
            }
            //part for coin
            controller.goldCoinCount--;
            if (controller.goldCoinCount > 0)
            {
                controller.goldCoinInGameText.text = controller.goldCoinCount + string.Empty;
                Vector3 coinPopOffset = new Vector3(0f, 3f, 0f);
                var blckSmokeEffect = BlackSmokePoolerScript.current.GetPooledObject();
                // A missing pooled effect is skipped; the health loss still follows.
                if (blckSmokeEffect != null)
                {
                    blckSmokeEffect.transform.position = mainCharacterTransform.position + coinPopOffset;
                    blckSmokeEffect.transform.rotation = Mytransform.rotation;
                    blckSmokeEffect.SetActive(true);
                }
                var cPopupEffect = CoinPoolerScript1.current.GetPooledObject();
                if (cPopupEffect != null)
                {
                    cPopupEffect.transform.position = mainCharacterTransform.position + coinPopOffset;
                    cPopupEffect.transform.rotation = Mytransform.rotation;
                    cPopupEffect.SetActive(true);
                }
            }
            else
            {
                controller.goldCoinCount = 0;
                controller.goldCoinInGameText.text = controller.goldCoinCount + string.Empty;
            }
            // Each hit costs 10 health, and the slider is updated to match.
            controller.health -= 10f;
            controller.healthSlider.value = controller.health;
            // Dialog 3 opens only when none of dialogs 1, 2, 7, 8 and 9 is active.
            if ((!controller.Dialog[1].activeSelf) && (!controller.Dialog[2].activeSelf) && (!controller.Dialog[7].activeSelf) && (!controller.Dialog[8].activeSelf) && (!controller.Dialog[9].activeSelf))
            {
                controller.Dialog[3].SetActive(true);
            }
        }
        else
        {
            speed = 0.1f;
        }

        // Integer range 1 to 5, mapped below to 12, 3, 6, 8 or 10 seconds.
        TBARandom3 = Random.Range(1, 6);
        if (TBARandom3 == 1)
        {
            timeBetweenApproach3A = 12f;
        }
        else if (TBARandom3 == 2)
        {
            timeBetweenApproach3A = 3f;
        }
        else if (TBARandom3 == 3)
        {
            timeBetweenApproach3A = 6f;
        }
        else if (TBARandom3 == 4)
        {
            timeBetweenApproach3A = 8f;
        }
        else if (TBARandom3 == 5)
        {
            timeBetweenApproach3A = 10f;
        }

        // Scores 401 to 599 use the raw roll (1 to 5 s). Above 600 the TBARandom1 left by the
        // previous call applies, since it is re-rolled only further down. Scores of exactly 400 or
        // 600 take the last branch.
        if ((controller.score > 400) && (controller.score < 600))
        {
            timeBetweenApproach3 = TBARandom3;
        }

        else if (controller.score > 600)
        {
            timeBetweenApproach3 = TBARandom1;
        }

        else
        {
            timeBetweenApproach3 = timeBetweenApproach3A;
        }
        // Upper bounds are exclusive: with timeBetweenApproach2A at 3 this gives 1 or 2, and with
        // timeBetweenApproach1A at 2 the next roll always gives 1.
        TBARandom2 = Random.Range(1, timeBetweenApproach2A);
        timeBetweenApproach2 = TBARandom2;
        TBARandom1 = Random.Range(1, timeBetweenApproach1A);
        timeBetweenApproach1 = TBARandom1;
    }
}
