/*
 * Chases the main character every frame, aiming slightly below it, and damages it when close once
 * the score passes 20 or pre-game attacks are on. Update measures the distance, starts the timed
 * attack coroutine and toggles approach phases on timer2. While controller.isPlaying it also picks
 * a speed from score bands and moves toward the player. Animations and the death sequence run only
 * after a mouse press has set gamePlaying and while the score is above 0. At a score of 0 or less,
 * a pre-game mode walks slowly toward the player and can end the game once health is gone. Attack
 * takes health, and coins while playing, from the shared controller and re-rolls the approach
 * intervals.
 */
using System.Collections;
using UnityEngine;

public class ZombieChaserNew1 : MonoBehaviour
{
    public Transform Mytransform;
    public GameObject mainCharacter;
    public Transform mainCharacterTransform;
    public SimplePeopleController controller;
    public Rigidbody rigidBody;
    public GameObject particleSysBlack;

    /// <summary>
    /// Units per second handed to MoveTowards; the playing branch of Update rewrites it each frame.
    /// </summary>
    public float speed;
    private float speed2;
    private float maxSpeed;
    /// <summary>
    /// Stand-off distance for this frame: minDistance2 normally, or minDistance or minDistance4
    /// during an approach phase above StartApproachScore.
    /// </summary>
    private float minDistance3;
    public float zombieMaxSpeed = 13f;
    public float timeBetweenAttacks = 0.5f;
    public float minDistance = 1f;
    public float minDistance2 = 5f;
    public float minDistance4 = 1f;
    public float chaseSpeedOffset = 3.5f;
    /// <summary>
    /// Seconds since the last attack began; reset by PlayZambieAttackAnimation and compared with
    /// timeBetweenAttacks.
    /// </summary>
    private float timer;
    public Animator animator;
    private bool gamePlaying;
    private bool stopFollow;
    /// <summary>
    /// Rewritten from the score on every playing frame, and also set by the pre-game branch when
    /// preGameAttackEnable is on.
    /// </summary>
    private bool activateAttack;
    public bool attacking;
    public bool attackMaintainSpeed;
    public GameObject ZamBody;
    public GameObject ZamUpperBody;
    private Vector3 characterPosition;
    public float distance;
    public float playerDistance;
    public GameObject particleSys;
    public UnityEngine.UI.Image damageImage;
    public float flashSpeed = 5f;
    public Color flashColour = new Color(1f, 0f, 0f, 120f / 255f);
    /// <summary>
    /// Attack sets this and every Update clears it, so the flash colour lasts one frame before
    /// fading.
    /// </summary>
    private bool damaged;
    private bool approaching;
    private bool stopApproaching;
    public float timeBetweenApproach = 10f;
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
    public int StartApproachScore = 100;
    private int ApproachAnimRandom;
    private bool eatPlayerDone;
    private int zDeadRandomNumber;
    /// <summary>
    /// Gates both the pre-game walk and the pre-game game-over call.
    /// </summary>
    public bool preGameActivityEnable;
    public bool preGameAttackEnable;
    /// <summary>
    /// Within this distance the pre-game walk stops.
    /// </summary>
    public float preGameminDistance = 2f;
    /// <summary>
    /// Height above the player where the smoke and coin effects of a hit appear.
    /// </summary>
    public float coinPopHeight = 3f;
    /// <summary>
    /// Subtracted from the player's y for the aim point; a player at y 1 gives 0.95.
    /// </summary>
    public float characterPositionOffset = 0.05f;
    private void Awake()
    {
        speed = 0f;
        // The int overload of Random.Range excludes the upper bound, so this is 1 or 2.
        zDeadRandomNumber = Random.Range(1, 3);
    }

    private void Start()
    {
        speed = 0f;
        minDistance3 = minDistance2;
        ZamBody.SetActive(true);
        characterPosition = new Vector3(mainCharacterTransform.position.x, mainCharacterTransform.position.y - characterPositionOffset, mainCharacterTransform.position.z);
        // Copies whatever playerDistance holds before the first Update measures it.
        distance = playerDistance;
    }

    private void Update()
    {
        // The target is always the main character, so distance is the real distance every frame.
        playerDistance = Vector3.Distance(mainCharacterTransform.position, Mytransform.position);
        timer += SimplePeopleController.GlobalSmoothDeltaTime;
        characterPosition = new Vector3(mainCharacterTransform.position.x, mainCharacterTransform.position.y - characterPositionOffset, mainCharacterTransform.position.z);
        distance = playerDistance;
        // An attack starts only if the cooldown has elapsed, the player is within minDistance,
        // attack mode is on, health is above 0 and no attack is running.
        if ((timer >= timeBetweenAttacks) && (distance < minDistance) && (activateAttack) && (controller.health > 0) && (!attacking))
        {
            attacking = true;
            StartCoroutine(PlayZambieAttackAnimation());
        }

        if (controller.score >= 200)
        {
            // With attackDuration at 1, an approach phase lasts 3 s from score 200 and 2 s below
            // it.
            timeBetweenStopApproach = 2f + attackDuration;
        }
        else
        {
            timeBetweenStopApproach = 1f + attackDuration;
        }

        timer2 += SimplePeopleController.GlobalSmoothDeltaTime;
        timer3 += SimplePeopleController.GlobalSmoothDeltaTime;

        // After timeBetweenApproach seconds without approaching, a phase starts and rolls its
        // animation (1 to 3). After timeBetweenStopApproach seconds it ends, and the else keeps
        // both switches out of one frame.
        if ((timer2 >= timeBetweenApproach) && (!approaching))
        {
            timer2 = 0f;
            approaching = true;
            stopApproaching = false;
            ApproachAnimRandom = Random.Range(1, 4);
        }

        else if ((timer2 >= timeBetweenStopApproach) && (!stopApproaching))
        {
            timer2 = 0f;
            approaching = false;
            stopApproaching = true;
        }

        // The first left-button press sets gamePlaying, and nothing in this class clears it.
        if (Input.GetMouseButtonDown(0))
        {
            gamePlaying = true;
        }

        // Without controller.isPlaying, the chaser neither moves nor turns.
        if (controller.isPlaying)
        {
            if (controller.speed > 1)
            {
                if (transform.position.y > 0f)
                {
                    //change minDistance3 according to approaching and boosted speed
                    //first change minDistance3
                    if (controller.score > StartApproachScore && approaching)
                    {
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

                    if (controller.score <= 20)
                    {
                        speed = controller.speed - 3f;
                        activateAttack = false;
                    }
                    else
                    {
                        activateAttack = true;
                        // During the 0.4 s attack window, the chaser matches the player's speed.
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
                            speed = zombieMaxSpeed + 2.7f;
                        }
                        else if ((controller.score >= 550) && (controller.score < 650))
                        {
                            speed = zombieMaxSpeed + 4f;
                        }
                        else if (controller.score >= 650)
                        {
                            speed = zombieMaxSpeed + 4.5f;
                        }
                        else
                        {
                            speed = zombieMaxSpeed;
                        }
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
            // MoveTowards stops on the aim point instead of overshooting it.
            Mytransform.position = Vector3.MoveTowards(Mytransform.position, characterPosition, speed * SimplePeopleController.GlobalSmoothDeltaTime);
            Mytransform.LookAt(characterPosition);
        }

        // With gamePlaying set and a score above 0, animations and death run. A score of 0 or less
        // enters the pre-game branch whether or not gamePlaying is set. Without gamePlaying and
        // with a positive score, neither branch runs.
        if ((gamePlaying) && (controller.score > 0))
        {
            if (controller.health <= 0f)
            {
                if (controller.fallDeath)
                {
                    // TransformPoint(Vector3.zero) is this object's world position; a chaser 3 or
                    // more away and above playerMinYPosition drops under physics and holds a pose.
                    if ((distance >= 3f) && (transform.TransformPoint(Vector3.zero).y > controller.playerMinYPosition))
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
                        // Closer or lower, the chaser keeps closing on the fallen player at 5
                        // units per second.
                        speed2 = 5f;
                        animator.Play("zombie_attack_00");
                        Mytransform.position = Vector3.MoveTowards(Mytransform.position, characterPosition, speed2 * SimplePeopleController.GlobalSmoothDeltaTime);
                        Mytransform.LookAt(characterPosition);
                    }
                }
                else
                {
                    // The chaser backs away at 0.7 units per second, and a new EatPlayer starts
                    // each frame until the first one sets eatPlayerDone 1 s later.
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
                        // After that second it holds still in the pose picked by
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
                // Cases 1 and 3 both play zombie_attack_00, so that clip has two chances in three.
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
        }
        else if (controller.score <= 0)
        {
            // Before play, the chaser walks at 1 unit per second and stops within
            // preGameminDistance (2 by default).
            if ((controller.health > 0) && (preGameActivityEnable))
            {
                if (distance < preGameminDistance)
                {
                    speed = 0f;
                }
                else
                {
                    speed = 1f;
                }
                animator.Play("Zombie_Walk");
                Mytransform.position = Vector3.MoveTowards(Mytransform.position, characterPosition, speed * SimplePeopleController.GlobalSmoothDeltaTime);
                Mytransform.LookAt(characterPosition);
                // This runs after the playing branch may have cleared activateAttack, so the flag
                // is true when the next Update checks for an attack.
                if (preGameAttackEnable)
                {
                    activateAttack = true;
                }
            }
            else if ((controller.health <= 0) && (preGameActivityEnable) && (!gamePlaying) && (!controller.isDead))
            {
                controller.gameOver();
                controller.PlayGameOverSound();
                controller.isDead = true;
            }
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
    }

    IEnumerator EatPlayer()
    {
        yield return new WaitForSeconds(1f);
        eatPlayerDone = true;
    }

    /// <summary>
    /// Each attack runs on this timeline: at 0 s the cooldown resets and speed matching starts, at
    /// 0.2 s Attack lands, at 0.3 s attacking clears, and at 0.4 s speed matching ends, all in
    /// scaled game time.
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

    void Attack()
    {
        // With a shield or growBig active, a hit only sets speed; the intervals below are rolled
        // either way.
        if ((!controller.haveShield) && (!controller.growBig))
        {
            speed = 0.1f;
            if (GameController.instance.isSoundEffectOn)
            {
                var soundPrefab = PlayerHurtSoundPoolerScript.current.GetPooledObject();
                // A missing pooled sound is skipped; the health loss and approach timing still
                // follow.
                if (soundPrefab != null)
                {
                    soundPrefab.transform.position = Mytransform.position;
                    soundPrefab.transform.rotation = Mytransform.rotation;
                    soundPrefab.SetActive(true);
                }
            }
            // Health drops by 10 on every unshielded hit, including pre-game attacks, while coins
            // are taken only during play.
            controller.health -= 10f;
            controller.healthSlider.value = controller.health;
            // Dialog 3 opens only when none of dialogs 1, 2, 7, 8 and 9 is active.
            if ((!controller.Dialog[1].activeSelf) && (!controller.Dialog[2].activeSelf) && (!controller.Dialog[7].activeSelf) && (!controller.Dialog[8].activeSelf) && (!controller.Dialog[9].activeSelf))
            {
                controller.Dialog[3].SetActive(true);
            }
            damaged = true;

            if(controller.isPlaying)
            {
                // A hit costs one coin. A count of 1 drops to 0 and skips the effects, and a count
                // of 0 goes to -1, which the else branch sets back to 0.
                controller.goldCoinCount--;
                if (controller.goldCoinCount > 0)
                {
                    controller.goldCoinInGameText.text = controller.goldCoinCount.ToString();
                    Vector3 coinPopOffset = new Vector3(0f, coinPopHeight, 0f);
                    var blckSmokeEffect = BlackSmokePoolerScript.current.GetPooledObject();
                    // A missing pooled effect is skipped; the approach timing is still rolled.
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
                    controller.goldCoinInGameText.text = controller.goldCoinCount.ToString();
                }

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
        // previous call applies, since it is re-rolled only further down. Exactly 400 or 600 take
        // the last branch.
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
