/*
 * Copies this RectTransform's sizeDelta onto its parent's, for the width, the height or both. It
 * can also line this object up vertically with the parent, and afterwards it raises
 * OnResizeFinished. Resize runs at Start when resizeOnInstantiate is set, and it can also be
 * called from outside.
 */
using UnityEngine;
using UnityEngine.Events;

public class ParentResizer : MonoBehaviour
{
    public bool width, height, resizeOnInstantiate, alignVertical;

    public UnityEvent OnResizeFinished;

    // Start is called before the first frame update
    void Start()
    {
        if (resizeOnInstantiate)
            Resize();
    }

    public void Resize()
    {
        RectTransform rt = transform.GetComponent<RectTransform>();
        RectTransform prt = transform.parent.GetComponent<RectTransform>();

        // Only sizeDelta is copied, so the two rects match in real size only when their anchors do
        // not stretch. If neither flag is set, the parent is left unchanged and the event still
        // fires.
        if (width && height)
            prt.sizeDelta = new Vector2(rt.sizeDelta.x, rt.sizeDelta.y);
        else if (width && !height)
            prt.sizeDelta = new Vector2(rt.sizeDelta.x, prt.sizeDelta.y);
        else if (!width && height)
            prt.sizeDelta = new Vector2(prt.sizeDelta.x, rt.sizeDelta.y);
        else
            Debug.Log("No resizing!?");

        // Aligns the world-space y of this rect with the parent's pivot.
        if (alignVertical)
            rt.position = new Vector3(rt.position.x, prt.position.y, rt.position.z);

        OnResizeFinished.Invoke();
    }

    public void MoveToEndOfTheRect(float f)
    {
        RectTransform rt = transform.GetComponent<RectTransform>();
        RectTransform prt = transform.parent.GetComponent<RectTransform>();
        Debug.Log("Kendisinin widthi " + rt.sizeDelta.x);
        Debug.Log("Kendisinin x i" + rt.anchoredPosition.x);

        // Places this rect's centre past the parent's width plus an offset f. For example, width
        // 100, parent width 300 and f = 10 give an x of 50 + 300 + 10 = 360.
        rt.anchoredPosition = new Vector2(rt.sizeDelta.x / 2 + prt.sizeDelta.x + f, rt.anchoredPosition.y);
    }

    public void SetPivotTopLeft0()
    {
        // Moves the rect back onto its anchor point by zeroing anchoredPosition. The pivot itself
        // is not changed.
        transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }
}
