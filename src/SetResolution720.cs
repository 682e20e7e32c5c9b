/*
 * Forces 1280x720 full screen on start, with the camera at the stored native aspect.
 */
using UnityEngine;

public class SetResolution720 : MonoBehaviour {
    public Camera cam;
	// Use this for initialization
	void Start () {
        Screen.SetResolution(1280, 720, true);
        cam.aspect = PlayerPrefs.GetFloat("NativeWidth") / PlayerPrefs.GetFloat("NativeHeight");
    }
}
