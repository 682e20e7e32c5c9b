/*
 * Deactivates its object once its renderer is seen by no camera.
 */
using UnityEngine;

public class makeInactive : MonoBehaviour {

	void OnBecameInvisible () {
	
		if (gameObject.activeSelf == true) 
		{
			gameObject.SetActive (false);
		}
	}
}
