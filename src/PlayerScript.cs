using UnityEngine;

/// <summary>
/// The player that PlayerMovementScript's on-screen buttons move left and right.
/// </summary>
public class PlayerScript : MonoBehaviour {

	public static PlayerScript instance;

	public float speed = 5f;
	private float direction;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	void Update () {
		transform.position += new Vector3 (direction * speed * Time.deltaTime, 0f, 0f);
	}

	public void MoveThePlayerLeft () {
		direction = -1f;
	}

	public void MoveThePlayerRight () {
		direction = 1f;
	}

	public void StopMoving () {
		direction = 0f;
	}
}
