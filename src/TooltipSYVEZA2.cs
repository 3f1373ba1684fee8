/*
 * Tooltip with an optional header and content that follows the mouse. SetText fills the texts,
 * decides whether the LayoutElement is on, and stores the multipliers that Update applies to the
 * mouse position every frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Same as TooltipSYVEZA without the cooldown text; ExecuteInEditMode also runs Update in the
/// editor.
/// </summary>
[ExecuteInEditMode()]
public class TooltipSYVEZA2 : MonoBehaviour
{
    public Text header;
    public Text content;
    public LayoutElement lElement;

    public int characterWrapLimit;

    private float xMultiplier;
    private float yMultiplier;

    public void SetText(string contentTxt, float xMultiplier, float yMultiplier, string headerTxt = "")
    {
        // A null or empty header hides the header object, but the header's existing text still
        // counts toward the wrap check below.
        if (string.IsNullOrEmpty(headerTxt))
        {
            header.gameObject.SetActive(false);
        }
        else
        {
            header.gameObject.SetActive(true);
            header.text = headerTxt;
        }
        content.text = contentTxt;


        this.xMultiplier = xMultiplier;
        this.yMultiplier = yMultiplier;


        int headerLength = header.text.Length;

        int contentLength = content.text.Length;

        lElement.enabled = (headerLength > characterWrapLimit || contentLength > characterWrapLimit) ? true : false;
    }

    private void Update()
    {
        Vector2 position = Input.mousePosition;

        // Screen mouse coordinates are scaled per axis; a mouse at (800, 600) with multipliers 0.5
        // and 1 places the tooltip at (400, 600). Before SetText runs, both multipliers are 0.
        this.transform.position = new Vector3(position.x * xMultiplier, position.y * yMultiplier);
    }
}
