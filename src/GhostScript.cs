using UnityEngine;

/// <summary>
/// The police figure that the chasers run after first. While the run is on and it is not caught,
/// it runs after the runner at the runner's speed.
/// </summary>
public class GhostScript : MonoBehaviour {

	public SimplePeopleController controller;
	public float speed;
	public bool pkilled;

	void Update () {
		if (controller.isPlaying && !pkilled) {
			speed = controller.speed;
			transform.position = Vector3.MoveTowards (transform.position, controller.MyTransform.position, speed * SimplePeopleController.GlobalSmoothDeltaTime);
			transform.LookAt (controller.MyTransform.position);
		} else {
			speed = 0f;
		}
	}
}
