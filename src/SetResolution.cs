/*
 * Applies the saved resolution choice in full screen at scene start: 360, 450 and 720 map to
 * 640x360, 800x450 and 1280x720, and any other value leaves the screen unchanged.
 */
using UnityEngine;

public class SetResolution : MonoBehaviour {
    public Camera cam;
	// Use this for initialization
	void Start () {
        if(PlayerPrefs.GetInt("Resolution") == 360)
        {
            Screen.SetResolution(640, 360, true);
            // The camera aspect comes from the stored native size rather than the new one, e.g. a
            // stored 2400 by 1080 gives about 2.22.
            cam.aspect = PlayerPrefs.GetFloat("NativeWidth") / PlayerPrefs.GetFloat("NativeHeight");
        }
        else if (PlayerPrefs.GetInt("Resolution") == 450)
        {
            Screen.SetResolution(800, 450, true);
            cam.aspect = PlayerPrefs.GetFloat("NativeWidth") / PlayerPrefs.GetFloat("NativeHeight");
        }
        else if (PlayerPrefs.GetInt("Resolution") == 720)
        {
            Screen.SetResolution(1280, 720, true);
            cam.aspect = PlayerPrefs.GetFloat("NativeWidth") / PlayerPrefs.GetFloat("NativeHeight");
        }
        else { }
    }
}
