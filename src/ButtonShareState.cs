/*
 * Names the three states of a share button: closed, shown as an icon, or with its share window
 * open, numbered 0 to 2.
 */
using UnityEngine.SocialPlatforms;

public enum ButtonShareState
{
    isClosed = 0,
    isIcon = 1,
    isShareWindows = 2,
}
