/*
 * Drives a zombie shown before the run starts: it walks toward the player at a randomly chosen
 * slow speed, backs away when close, and hits the player on a fixed cooldown while in range.
 * Update moves and animates it with the player controller's shared smoothed delta time, calls
 * Attack when the cooldown allows, and ends the game once health reaches zero before the first
 * click. A fork or hammer trigger removes it with a particle burst.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZombieScriptPreGame : MonoBehaviour
{
	/// <summary>
	/// Attack resets timer, so hits repeat at this interval while the player stays in range: 5
	/// health each, 10 per second with defaults.
	/// </summary>
	public float timeBetweenAttacks = 0.5f;
	public float preGameminDistance = 2f;
	public GameObject mainCharacter;
	public float flashSpeed = 5f;
	public Color flashColour = new Color (1f, 0f, 0f, 120f / 255f);
	private float speed;
	private float timer;
	/// <summary>
	/// Movement and animation speeds are rolled in Awake, replacing inspector values except
	/// animSpeed when FastSpeed is set.
	/// </summary>
	public float zombieSpeed;
	public float animSpeed;
	private int zSpeedSelect;

	public Animator animator;

	private bool gamePlaying;
	private bool activateAttack;
	private SimplePeopleController controller;

	private Vector3 characterPosition;
	public float distance;
	public float playerDistance;
	public GameObject particleSys;
	public Image damageImage;
	private bool damaged;

	public bool preGameActivityEnable;

	public bool FastSpeed;

	#region UnityMethods

	void Awake ()
	{
		speed = 0f;
		animator = GetComponent<Animator> ();

		if (speed == 0)
		{
			// random is 0, 1 or 2: idle for 0 and 2, eating for 1.
			int random = Random.Range (0, 3);
			if (random == 0) { animator.Play ("Zombie_Idle"); }
			else if (random == 1) { animator.Play ("Zombie_Eating"); }
			else if (random == 2) { animator.Play ("Zombie_Idle"); }
			else if (random == 3) { animator.Play ("Zombie_Eating"); }
		}

		// r is 0 to 3, choosing 0.2, 0.5, 0.8 or 1.2 for both movement and animation; FastSpeed
		// instead sets movement to 3 and leaves animSpeed untouched.
		int r = Random.Range (0, 4);

		if (!FastSpeed) 
		{
			if (r== 0)
			{
				zombieSpeed = .2f;
				animSpeed = .2f;
			}
			else if (r == 1)
			{
				zombieSpeed = .5f;
				animSpeed = .5f;
			}
			else if (r == 2)
			{
				zombieSpeed = .8f;
				animSpeed = .8f;
			}
			else if (r == 3)
			{
				zombieSpeed = 1.2f;
				animSpeed = 1.2f;
			}
		}
		else {zombieSpeed = 3f;}
	}

	void Start ()
	{
		speed = 0f;
		controller = mainCharacter.GetComponent<SimplePeopleController>();
		characterPosition = mainCharacter.transform.position;
		distance = playerDistance;
	}

	void Update()
	{
		playerDistance = Vector3.Distance(mainCharacter.transform.position, transform.position);	
		timer += Time.deltaTime;
		characterPosition = mainCharacter.transform.position;
		distance = playerDistance;

		// activateAttack here holds the previous frame's value, so no hit can land on the first
		// frame.
		if (timer >= timeBetweenAttacks && distance < preGameminDistance && activateAttack && controller.health > 0) {
			Attack ();
		}

		if (Input.GetMouseButtonDown(0))
		{
			gamePlaying = true;
		}

		//ZOMBIE FOLLOW------------- START

		if (controller.health > 0 && preGameActivityEnable) 
		{
			// A negative step makes MoveTowards move away, so inside preGameminDistance the zombie
			// retreats at 2 units per second; animator.speed is only set while approaching, so the
			// retreat keeps the last rate.
			if (distance < preGameminDistance) {speed = -2f;}
			else { speed = zombieSpeed; animator.speed = animSpeed;}

			animator.Play ("Zombie_Walk");

			transform.position = Vector3.MoveTowards (transform.position, characterPosition, speed * SimplePeopleController.GlobalSmoothDeltaTime);
			transform.LookAt (characterPosition);
			activateAttack = true;
		} else if (controller.health <= 0 && preGameActivityEnable && !gamePlaying && !controller.isDead)  {
			GameplayControllerLanvodex.instance.becomeZombie = true;
			controller.gameOver ();
			controller.PlayGameOverSound();
			controller.isDead = true;
		}
		//ZOMBIE FOLLOW------------- END

		if (damaged)
		{
			damageImage.color = flashColour;
		}
		else
		{
			damageImage.color = Color.Lerp (damageImage.color, Color.clear, flashSpeed * SimplePeopleController.GlobalSmoothDeltaTime);
		}

		damaged = false;
	}
		
	#endregion
		
	#region PrivateMethods


	void Attack()
	{
		if (!controller.haveShield && !controller.growBig) 
		{
			timer = 0f;
			speed = .1f;

			if (GameController.instance.isSoundEffectOn) {
				GameObject pooledObjTongue = PlayerHurtSoundPoolerScript.current.GetPooledObject();
				if (pooledObjTongue != null) {
					pooledObjTongue.transform.position = transform.position; 
					pooledObjTongue.transform.rotation = transform.rotation;
					pooledObjTongue.SetActive(true);
				}
			}
			controller.health -= 5;
			controller.healthSlider.value = controller.health;

			damaged = true;
		}
		else
		{
			timer = 0f;
			speed = .1f;
		}
	}

	/// <summary>
	/// A fork or hammer contact plays the hurt sound if enabled, hides this zombie and spawns a
	/// particle effect destroyed after 2 seconds; SetActive(false) does not stop this method, so
	/// the effect still appears.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Fork" || other.tag == "Hammer") {
			if (GameController.instance.isSoundEffectOn) {controller.ZombieHurtSound ();}
			gameObject.SetActive (false);
			GameObject pSys = Instantiate (particleSys, transform.position, Quaternion.identity);
			Destroy (pSys, 2);
		}
	}
	#endregion
}
