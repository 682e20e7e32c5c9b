/*
 * Drives the sharing system's screenshot flow: taking or opening a screenshot starts a timed
 * sequence that opens the screenshot view, and once the share button afterwards reports its icon
 * state, Update hides that icon a single time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class ScreenShotController : MonoBehaviour
{
    private bool CheckStatus;
    // Use this for initialization
    void Start()
    {
       

    }

    // Update is called once per frame
    void Update()
    {
        if (AppAdvisory.SharingSystem.VSSHARE.GetButtonShareState() == ButtonShareState.isIcon && CheckStatus == true)
        {
            AppAdvisory.SharingSystem.VSSHARE.DOHideScreenshotIcon();
            CheckStatus = false;
        }

    }
    public void OpenBigScreenShot()
    {
        AppAdvisory.SharingSystem.VSSHARE.DOOpenScreenshotButton();
        StartCoroutine(OpenImage());
    }
    public void TakeScreenShot()
    {
        AppAdvisory.SharingSystem.VSSHARE.DOTakeScreenShot();
        StartCoroutine(OpenImage());
    }
    IEnumerator OpenImage()
    { 
        yield return new WaitForSeconds(0.5f);
        AppAdvisory.SharingSystem.VSSHARE.DOOpenScreenshotButton();
        yield return new WaitForSeconds(0.5f);
        AppAdvisory.SharingSystem.VSSHARE.DOOnclickedOnIconScreenshot();
        yield return new WaitForSeconds(0.5f);
        // Steps run 0.5 seconds apart; CheckStatus turns true only after the last wait, so Update
        // cannot hide the icon before the sequence ends.
        CheckStatus = true;
    }
}
