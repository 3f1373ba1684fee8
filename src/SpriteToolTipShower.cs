/*
 * Attaches a hover tooltip to an inline sprite in a TextMeshPro text. Every frame it checks the
 * text's last character. When that character is a sprite, it keeps one transparent 32 by 32 Image
 * child centred on it, with a TooltipOnHover whose text comes from the sprite's index. The helper
 * object is created once and then reused.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Pixelplacement;

public class SpriteToolTipShower : MonoBehaviour
{
    private TMP_Text m_TextComponent;
    private TMP_TextInfo textInfo;
    TMP_CharacterInfo cInfo;
    Transform m_Transform;

    public void Start()
    {
        // m_Transform is fetched only inside this branch, so both fields are set only when the
        // text component was not already cached.
        if (m_TextComponent == null)
        {
            m_TextComponent = gameObject.GetComponent<TMP_Text>();
            if (m_Transform == null)
            {
                m_Transform = gameObject.GetComponent<Transform>();
            }

        }
    }

    bool created;


    GameObject tooltipObj;
    void Update()
    {
        textInfo = m_TextComponent.textInfo;
        if (textInfo.characterCount > 0)
        {
            // Only the last character is checked; sprites elsewhere in the text get no tooltip.
            cInfo = textInfo.characterInfo[textInfo.characterCount - 1];



            if (cInfo.spriteAsset != null)
            {
                if(tooltipObj == null)
                {
                    tooltipObj = new GameObject("ToolTipObj");
                }
                var bottomLeft = m_Transform.TransformPoint(cInfo.bottomLeft);
                var topLeft = m_Transform.TransformPoint(new Vector3(cInfo.topLeft.x, cInfo.topLeft.y, 0));
                var topRight= m_Transform.TransformPoint(cInfo.topRight);

                // Centre of the character box, e.g. topLeft.x 10 and topRight.x 30 give x = 10 -
                // (-20)/2 = 20.
                tooltipObj.transform.position = new Vector3(topLeft.x - (topLeft.x - topRight.x) / 2, topLeft.y - (topLeft.y - bottomLeft.y) / 2, topLeft.z);
                
                if(tooltipObj.transform.parent != this.transform)
                {
                    // Assigning parent this way keeps the world scale, so the local scale is reset
                    // to 1.
                    tooltipObj.transform.parent = this.transform;
                    tooltipObj.transform.localScale = new Vector3(1,1,1);
                }

                
                if(!created)
                {
                    // Adding an Image gives the object a RectTransform for the next line to size;
                    // the flag makes sure the Image is added only once.
                    tooltipObj.AddComponent<Image>().color = new Color(0, 0, 0, 0);
                    tooltipObj.GetComponent<RectTransform>().sizeDelta = new Vector2(32, 32);
                    created = true;
                }

                // The tooltip text is set only when the component is first added, so later index
                // changes do not update it; indices above 7 leave it unset.
                if (tooltipObj.GetComponent<TooltipOnHover>() == null)
                {
                    var tt = tooltipObj.AddComponent<TooltipOnHover>();
                    tt.isLeft = true;
                    if (cInfo.spriteIndex == 0)
                    {
                        tt.tooltip = "Perception Check";                        
                    }
                    else if (cInfo.spriteIndex == 1)
                    {
                        tt.tooltip = "Charisma Check";
                    }
                    else if (cInfo.spriteIndex == 2)
                    {
                        tt.tooltip = "Intelligence Check";
                    }
                    else if (cInfo.spriteIndex == 3)
                    {
                        tt.tooltip = "Endurance Check";
                    }
                    else if (cInfo.spriteIndex == 4)
                    {
                        tt.tooltip = "Academy Network";
                    }
                    else if (cInfo.spriteIndex == 5)
                    {
                        tt.tooltip = "Bureaucrat Network";
                    }
                    else if (cInfo.spriteIndex == 6)
                    {
                        tt.tooltip = "Elite Network";
                    }
                    else if (cInfo.spriteIndex == 7)
                    {
                        tt.tooltip = "Underworld Network";
                    }
                }                
            }
        }
    }
}
