/*
 * Applies the saved resolution choice at scene start, capped at 800x450 full screen: 360 gives
 * 640x360, while 450 and 720 both give 800x450, and other values change nothing.
 */
using UnityEngine;

public class SetResolutionL3 : MonoBehaviour {
    public Camera cam;
	// Use this for initialization
	void Start () {
       
        if (PlayerPrefs.GetInt("Resolution") == 360)
        {
            Screen.SetResolution(640, 360, true);
            // The camera aspect is the stored native width over height, whatever size is chosen.
            cam.aspect = PlayerPrefs.GetFloat("NativeWidth") / PlayerPrefs.GetFloat("NativeHeight");
        }
        else if (PlayerPrefs.GetInt("Resolution") == 450)
        {
            Screen.SetResolution(800, 450, true);
            cam.aspect = PlayerPrefs.GetFloat("NativeWidth") / PlayerPrefs.GetFloat("NativeHeight");
        }
        else if (PlayerPrefs.GetInt("Resolution") == 720)
        {
            Screen.SetResolution(800, 450, true);
            cam.aspect = PlayerPrefs.GetFloat("NativeWidth") / PlayerPrefs.GetFloat("NativeHeight");
        }
        else { }
    }
}
