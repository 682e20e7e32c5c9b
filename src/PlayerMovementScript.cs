/*
 * Turns presses on tagged on-screen buttons into left or right player moves through the shared
 * PlayerScript instance, and any release into a stop.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerMovementScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public void OnPointerDown( PointerEventData data ) {
		if ( gameObject.tag == "MoveLeftButton" ) {
			PlayerScript.instance.MoveThePlayerLeft ();
		} else if ( gameObject.tag == "MoveRightButton" ) {
			PlayerScript.instance.MoveThePlayerRight ();
		}
	}

	/// <summary>
	/// Stops on release whatever this object's tag is.
	/// </summary>
	public void OnPointerUp( PointerEventData data ) {
		PlayerScript.instance.StopMoving ();
	}
}
