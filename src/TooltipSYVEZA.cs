/*
 * Tooltip that shows header, content and cooldown texts and follows the mouse every frame. SetText
 * fills the texts and stores the position multipliers that Update uses, and ExecuteInEditMode
 * makes Update run in the editor as well.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode()]
public class TooltipSYVEZA : MonoBehaviour
{
    public Text header;
    public Text content;
    public Text cooldownTxt;
    public LayoutElement lElement;

    public int characterWrapLimit;

    private float xMultiplier;
    private float yMultiplier;

    public void SetText(string contentTxt, string cooldown,float xMultiplier, float yMultiplier,string headerTxt = "")
    {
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

        this.cooldownTxt.text = cooldown;

        this.xMultiplier = xMultiplier;
        this.yMultiplier = yMultiplier;


        int headerLength = header.text.Length;

        int contentLength = content.text.Length;

        // Short texts leave the LayoutElement off. Once either text passes characterWrapLimit, for
        // example 81 characters against a limit of 80, it is turned on.
        lElement.enabled = (headerLength > characterWrapLimit || contentLength > characterWrapLimit) ? true : false;
    }

    private void Update()
    {
        Vector2 position = Input.mousePosition;

            // Until SetText has run, both multipliers are 0, so the tooltip sits at the origin.
            this.transform.position = new Vector3(position.x * xMultiplier, position.y * yMultiplier);
    }
}
