/*
 * On pointer enter, shows a skill tooltip with translated header, content and cooldown text. While
 * HexagonUIController reports a remaining cooldown for skillIndex, it appends that count in red
 * and makes the button non-interactable. The static isTriggable flag is shared by every instance
 * and gates showing the tooltip, though the button state is updated either way. On pointer exit
 * the tooltip is hidden. Start must have cached the button before the first hover.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class TooltipTriggerSYVEZA : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public int skillIndex;
    public string header;
    [TextArea]
    public string content;

    public int cooldown;

    public float xMultiplier;
    public float yMultiplier;

    public static bool isTriggable;

    Button btn;

    private void Start()
    {
        btn=GetComponent<Button>();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        string cooldowntext=string.Empty;
        // The remaining cooldown is only checked for skills that have a cooldown at all.
        if(cooldown!=0 && HexagonUIController.instance.CurrentCooldowns[skillIndex]!=0)
        {
            cooldowntext="<color=#DD1B00>("+HexagonUIController.instance.CurrentCooldowns[skillIndex].ToString()+")</color>";
            btn.interactable=false;
        } else {
             btn.interactable=true;
        }

        // A cooldown of 0 shows the translated "Instant" text. Otherwise it shows the cooldown
        // number followed by any remaining count.
        string displayText=cooldown ==0 ? TranslationController.instance.GetTranslatedTooltip("Instant") : cooldown.ToString()+cooldowntext;

        if(isTriggable)
            TooltipSystemSYVEZA.Show(TranslationController.instance.GetTranslatedTooltip(content),TranslationController.instance.GetTranslatedTooltip("Cooldown")+":"+displayText,xMultiplier,yMultiplier,TranslationController.instance.GetTranslatedTooltip(header));
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        TooltipSystemSYVEZA.Hide();
    }
}
