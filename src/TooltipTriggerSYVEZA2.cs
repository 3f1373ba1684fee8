/*
 * On hover, builds a juror tooltip from CourtroomCalculations data, using the index of the
 * JuryFloat on the same object, then shows it. The header is the juror's random name. The content
 * holds the translated title, five moral values and the total goodwill. Each moral value is shown
 * signed to two decimal places if the player knows it, and as the translated "Unknown" if not. The
 * header, content and xMultiplier fields are overwritten on every hover, so any values set in the
 * inspector are replaced.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class TooltipTriggerSYVEZA2 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public CourtroomCalculations cCalculations;
    public string header;
    [TextArea]
    public string content;

    public float xMultiplier;
    public float yMultiplier;

    /// <summary>
    /// Cached in Start. Its index selects the juror, and it also supplies GWValue and place.
    /// </summary>
    JuryFloat jFloat;

    private void Start()
    {
        jFloat=GetComponent<JuryFloat>();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        FillTooltipData();
        TooltipSystemSYVEZA2.Show(content,xMultiplier,yMultiplier,header);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        TooltipSystemSYVEZA2.Hide();
    }

    private void FillTooltipData()
    {
        int index=jFloat.index;
        Debug.Log("INDEXINDEX:"+index);

        // The same index is used for randomName, juryTitleEN and JuryMorals, so it must be in
        // range for all three.
        string randomName=cCalculations.randomName[index];
        string title=TranslationController.instance.GetTranslatedJuryTitle(TranslationController.instance.juryTitleEN[index]);
        string authValue=string.Empty;
        // A value of 0 or more gets a "+" in front: 0.5 shows as "+0.50", 0 as "+0.00" and -0.123
        // as "-0.12".
        if(cCalculations.JuryMorals[index].AuthKnownToPlayer)
        {
            if(cCalculations.JuryMorals[index].Authority>=0)
            {
                authValue="+"+cCalculations.JuryMorals[index].Authority.ToString("F2");
            } else {
                authValue=cCalculations.JuryMorals[index].Authority.ToString("F2");
            }
        } else {
            authValue=TranslationController.instance.GetTranslatedTooltip("Unknown");
        }

        string careValue=string.Empty;
        if(cCalculations.JuryMorals[index].CareKnownToPlayer)
        {
            if(cCalculations.JuryMorals[index].Care>=0)
            {
                careValue="+"+cCalculations.JuryMorals[index].Care.ToString("F2");
            } else {
                careValue=cCalculations.JuryMorals[index].Care.ToString("F2");
            }
        } else {
            careValue=TranslationController.instance.GetTranslatedTooltip("Unknown");
        }

        string fairnessValue=string.Empty;
        if(cCalculations.JuryMorals[index].FairnessKnownToPlayer)
        {
            if(cCalculations.JuryMorals[index].Fairness>=0)
            {
                fairnessValue="+"+cCalculations.JuryMorals[index].Fairness.ToString("F2");
            } else {
                fairnessValue=cCalculations.JuryMorals[index].Fairness.ToString("F2");
            }
        } else {
            fairnessValue=TranslationController.instance.GetTranslatedTooltip("Unknown");
        }

        string loyaltyValue=string.Empty;
        if(cCalculations.JuryMorals[index].LoyaltyKnownToPlayer)
        {
            if(cCalculations.JuryMorals[index].Loyalty>=0)
            {
                loyaltyValue="+"+cCalculations.JuryMorals[index].Loyalty.ToString("F2");
            } else {
                loyaltyValue=cCalculations.JuryMorals[index].Loyalty.ToString("F2");
            }
        } else {
            loyaltyValue=TranslationController.instance.GetTranslatedTooltip("Unknown");
        }

        string sanctityValue=string.Empty;
        if(cCalculations.JuryMorals[index].SanctityKnownToPlayer)
        {
            if(cCalculations.JuryMorals[index].Sanctity>=0)
            {
                sanctityValue="+"+cCalculations.JuryMorals[index].Sanctity.ToString("F2");
            } else {
                sanctityValue=cCalculations.JuryMorals[index].Sanctity.ToString("F2");
            }
        } else {
            sanctityValue=TranslationController.instance.GetTranslatedTooltip("Unknown");
        }

        // The header and content are rebuilt from scratch on each hover, so the tooltip follows
        // any change in the juror's data.
        header=randomName;
        content=title+"\n";

        content+="-----------------------\n";
        // The number of tabs differs between English and Chinese so that the values line up. For
        // any other language, no moral rows and no goodwill line are added.
        if(TranslationController.selectedLanguage==Language.en)
        {
            content+=TranslationController.instance.GetTranslatedTooltip("Authority")+":\t\t"+authValue+"\n";
            content+=TranslationController.instance.GetTranslatedTooltip("Care")+":\t\t\t"+careValue+"\n";
            content+=TranslationController.instance.GetTranslatedTooltip("Fairness")+":\t\t"+fairnessValue+"\n";
            content+=TranslationController.instance.GetTranslatedTooltip("Loyalty")+":\t\t"+loyaltyValue+"\n";
            content+=TranslationController.instance.GetTranslatedTooltip("Sanctity")+":\t\t"+sanctityValue+"\n";
        }else if(TranslationController.selectedLanguage==Language.ch)
        {
            content+=TranslationController.instance.GetTranslatedTooltip("Authority")+":\t\t\t"+authValue+"\n";
            content+=TranslationController.instance.GetTranslatedTooltip("Care")+":\t\t\t"+careValue+"\n";
            content+=TranslationController.instance.GetTranslatedTooltip("Fairness")+":\t\t\t"+fairnessValue+"\n";
            content+=TranslationController.instance.GetTranslatedTooltip("Loyalty")+":\t\t\t"+loyaltyValue+"\n";
            content+=TranslationController.instance.GetTranslatedTooltip("Sanctity")+":\t\t\t"+sanctityValue+"\n";
        }
        content+="-----------------------\n";
      
        // Non-negative goodwill gets a "+" in front, the same as the moral values.
        string sign=jFloat.GWValue>=0 ? "+" : string.Empty;

        if(TranslationController.selectedLanguage==Language.en)
        {
            content+=TranslationController.instance.GetTranslatedTooltip("Total Goodwill")+":\t"+sign+ jFloat.GWValue.ToString("F2");
        } else if(TranslationController.selectedLanguage==Language.ch)
        {
            content+=TranslationController.instance.GetTranslatedTooltip("Total Goodwill")+":\t\t"+sign+ jFloat.GWValue.ToString("F2");
        }

        // Jurors at place 11 get a smaller horizontal multiplier (0.9) than the others (1.02). It
        // takes effect in the Show call that follows.
        if(jFloat.place!=11)
        {
            xMultiplier=1.02f;
        }else 
        {
            xMultiplier=0.9f;
        }
        
    }
}
