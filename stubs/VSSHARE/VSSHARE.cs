// Stand-in for the screenshot-sharing asset (AppAdvisory.SharingSystem.VSSHARE), written for this
// project. It is built with the game's scripts, as the asset's sources are in the Unity project,
// since it moves the game's ButtonShareState. There is no renderer: a screenshot is a blank
// placeholder image of the screen's size.
using UnityEngine;

namespace AppAdvisory.SharingSystem
{
    /// <summary>
    /// The share button: closed; an icon once the open call finds a screenshot taken; the share
    /// window while the icon is clicked, closed again by the next click; closed when hidden.
    /// </summary>
    public class VSSHARE : MonoBehaviour
    {
        static VSSHARE self;
        Texture2D screenshot;
        ButtonShareState state = ButtonShareState.isClosed;

        static VSSHARE Self
        {
            get
            {
                if (self == null)
                {
                    self = new GameObject("VSSHARE").AddComponent<VSSHARE>();
                    DontDestroyOnLoad(self);
                }
                return self;
            }
        }

        public static Texture2D Screenshot => Self.screenshot;

        public static void DOTakeScreenShot() => Self.screenshot = new Texture2D(Screen.width, Screen.height);

        public static void DOOpenScreenshotButton()
        {
            if (Self.screenshot != null && Self.state == ButtonShareState.isClosed) Self.state = ButtonShareState.isIcon;
        }

        public static void DOOnclickedOnIconScreenshot()
        {
            if (Self.state == ButtonShareState.isIcon) Self.state = ButtonShareState.isShareWindows;
            else if (Self.state == ButtonShareState.isShareWindows) Self.state = ButtonShareState.isIcon;
        }

        public static void DOHideScreenshotIcon() => Self.state = ButtonShareState.isClosed;

        public static ButtonShareState GetButtonShareState() => Self.state;
    }
}
