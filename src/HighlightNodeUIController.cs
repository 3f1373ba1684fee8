/*
 * Holds inspector-assigned text and image references for a UI element and has no behavior of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;
using Pixelplacement;
using UnityEngine.EventSystems;

public class HighlightNodeUIController : MonoBehaviour
{
    public Text Content;
    public Text Speaker;
    public Text Title;
    public Image BackgroundGradient;
    public Image ProfileImage;
    public Image FrameImage;
}
