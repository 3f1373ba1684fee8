/*
 * Holds a UI RectTransform and a tween reference for other code to set.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Pixelplacement.TweenSystem;

public class UITweenController : MonoBehaviour
{
    public RectTransform rect;

    /// <summary>
    /// Typed as TweenBase, so it can store any Pixelplacement tween.
    /// </summary>
    public TweenBase AnchorTween;
}
