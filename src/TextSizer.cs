using TMPro;
using UnityEngine;

/// <summary>
/// Fits its RectTransform to the text it shows: as wide as the text wants up to MaxSize.x, and as
/// tall as the text then needs up to MaxSize.y. A MaxSize side of 0 or less sets no limit.
/// </summary>
public class TextSizer : MonoBehaviour
{
    public Vector2 MaxSize;

    public void Refresh()
    {
        TMP_Text text = GetComponent<TMP_Text>();
        float maxWidth = MaxSize.x > 0 ? MaxSize.x : float.PositiveInfinity;
        Vector2 size = text.GetPreferredValues(text.text, maxWidth, 0);
        size.x = Mathf.Min(size.x, maxWidth);
        if (MaxSize.y > 0)
            size.y = Mathf.Min(size.y, MaxSize.y);
        GetComponent<RectTransform>().sizeDelta = size;
    }
}
