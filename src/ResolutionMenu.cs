/*
 * Stores the player's resolution choice in PlayerPrefs and shows it as a quality label. Start
 * records the screen size once and makes sure the saved choice is 360, 450 or 720, and each public
 * setter stores a new choice and updates the label to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResolutionMenu : MonoBehaviour {
    [SerializeField]
    private Text QualitySettingText;
    // Use this for initialization
    void Start () {
        // A missing key reads as 0, so the screen size is saved on the first run only and kept
        // afterwards.
        if(PlayerPrefs.GetFloat("NativeWidth") == 0 || PlayerPrefs.GetFloat("NativeHeight") == 0)
        {
            PlayerPrefs.SetFloat("NativeWidth", Screen.width);
            PlayerPrefs.SetFloat("NativeHeight",Screen.height);
        }
        
        if(PlayerPrefs.GetInt("Resolution") == 0)
        {
            PlayerPrefs.SetInt("Resolution", 720);
            QualitySettingText.text = "High";
        }
        else if(PlayerPrefs.GetInt("Resolution") == 720)
        {
            QualitySettingText.text = "High";
        }
        else if (PlayerPrefs.GetInt("Resolution") == 450)
        {
            QualitySettingText.text = "Normal";
        }else if (PlayerPrefs.GetInt("Resolution") == 360)
        {
            QualitySettingText.text = "Low";
        }else
        {           
            // Any unrecognised stored value is reset to 720, so the saved choice and the label
            // agree.
            PlayerPrefs.SetInt("Resolution", 720);
            QualitySettingText.text = "High";
        }
    }
	public void SetLowResolution()
    {
        PlayerPrefs.SetInt("Resolution", 360);
        QualitySettingText.text = "Low";
    }
    public void SetMedResolution()
    {
        PlayerPrefs.SetInt("Resolution", 450);
        QualitySettingText.text = "Normal";
    }
    public void SetHighResolution()
    {
        PlayerPrefs.SetInt("Resolution", 720);
        QualitySettingText.text = "High";
    }
}
