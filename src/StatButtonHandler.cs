/*
 * Drives one of a group of stat buttons on a level-up screen. Hover and exit tween the button
 * background colour, and a click picks this button's stat for a one-point increase. A click
 * reloads the saved character sheet, turns hover back on for every button in otherButtons and
 * animates each of their sliders back to its saved value. This button's own slider is tweened from
 * the saved value to one above it. The four chosen values are gathered in locals and handed to
 * contactsLevelUpUIController after a short delay, and the end-case button is disabled during the
 * click and re-enabled shortly after.
 */
using UnityEngine;
using UnityEngine.UI;
using Pixelplacement;
using Pixelplacement.TweenSystem;

public class StatButtonHandler : MonoBehaviourWait {

    public ContactsLevelUpUIController contactsLevelUpUIController;
    public CaseResultsTweenController caseResultsTweenController;
    //----------BG Change--------------
    public BarSliderController bSlider;

    public Image bgImg;
    public Color hoverColor;
    public Color normalColor;
    public Color clickColor;
    public StatButtonHandler[] otherButtons;
    /// <summary>
    /// False once this button has been clicked, so hovering no longer overwrites the click colour;
    /// another button's click sets it back to true.
    /// </summary>
    private bool hoverEnabled;
    public TweenBase bgTween;
    // Start is called before the first frame update
    void Start()
    {
        hoverEnabled = true;
    }

    public void Hover()
    {
        if (hoverEnabled)
        {
            // Stops the running colour tween first so two tweens do not drive the same image at
            // once; HoverExit and ClickAction follow the same pattern.
            if(bgTween != null)
            {
                bgTween.Stop();
                
            }
            bgTween = Tween.Color(bgImg,hoverColor, 0.2f, 0f);
        }
    }
    public void HoverExit()
    {
        if (hoverEnabled)
        {
            if (bgTween != null)
            {
                bgTween.Stop();
                
            }
            bgTween = Tween.Color(bgImg, normalColor, 0.2f, 0f);
        }
    }

    public void ClickAction()
    {
        // The stored stats are read fresh on every click, so sliders are compared against saved
        // values and not against a +1 preview shown by an earlier click.
        CharacterSheet playerSheet = new CharacterSheet();
        playerSheet.FillFromLocal();

        if (bgTween != null)
        {
            bgTween.Stop();
        }
        
        bgTween = Tween.Color(bgImg, clickColor, 0.2f, 0f);

        hoverEnabled = false;
        // These four locals are captured by the tween callbacks and the delayed SetStats call
        // below; a stat that matches neither this button nor any button in otherButtons stays 0.
        float newInt =0f;
        float newPerc =0f;
        float newChar =0f;
        float newEndurance =0f;
        caseResultsTweenController.EndCaseButtonDeactivated();
        foreach (StatButtonHandler sHandler in otherButtons)
        {
            // Hover is turned back on before HoverExit, because HoverExit does nothing while hover
            // is disabled.
            sHandler.hoverEnabled = true;
            sHandler.HoverExit();
            if (sHandler.bSlider.sliderStatType == SLIDER_STAT_TYPE.CHA)
            {
                Debug.Log("Val:"+sHandler.bSlider.HumanValCurrent);
                Debug.Log("Charisma:" + playerSheet.Charisma);
                // Sliders use a 0 to 1 fraction where fraction = (stat - 4) / 5, so a stat of 4
                // fills 0, 9 fills 1 and 7.0 gives 0.6. The tween runs from the slider's current
                // value back to the saved stat, which undoes the preview from an earlier click.
                Tween.Value((sHandler.bSlider.HumanValCurrent-4f)/5f, (playerSheet.Charisma-4f)/5f, x =>
                {
                    sHandler.bSlider.m_BGImage.fillAmount = x;

                    // Inverts the mapping: x = 0.6 gives 0.6 * 5 + 4 = 7.0, which is written to
                    // the label with two decimals and kept as the chosen value.
                    float realVal = (x*5f)+4f;



                    sHandler.bSlider.m_Value.text = realVal.ToString("F2");
                    sHandler.bSlider.m_Slider.value = x;
                    newChar = realVal;

                }, 0.2f, 0f);
            }
            else if (sHandler.bSlider.sliderStatType == SLIDER_STAT_TYPE.END)
            {
                Debug.Log("Val:" + sHandler.bSlider.HumanValCurrent);
                Debug.Log("End:" + playerSheet.Vigor);
                // Same mapping and write-back as the charisma branch, here for vigor, which the
                // notification labels call endurance.
                Tween.Value((sHandler.bSlider.HumanValCurrent - 4f) / 5f, (playerSheet.Vigor - 4f) / 5f, x =>
                {
                    sHandler.bSlider.m_BGImage.fillAmount = x;

                    float realVal = (x * 5f) + 4f;



                    sHandler.bSlider.m_Value.text = realVal.ToString("F2");
                    sHandler.bSlider.m_Slider.value = x;
                    newEndurance = realVal;

                }, 0.2f, 0f);
            }
            else if (sHandler.bSlider.sliderStatType == SLIDER_STAT_TYPE.INT)
            {

                Debug.Log("Val:" + sHandler.bSlider.HumanValCurrent);
                Debug.Log("Charisma:" + playerSheet.Intelligence);
                Tween.Value((sHandler.bSlider.HumanValCurrent - 4f) / 5f, (playerSheet.Intelligence - 4f) / 5f, x =>
                {
                    sHandler.bSlider.m_BGImage.fillAmount = x;

                    float realVal = (x * 5f) + 4f;



                    sHandler.bSlider.m_Value.text = realVal.ToString("F2");
                    sHandler.bSlider.m_Slider.value = x;
                    newInt = realVal;

                }, 0.2f, 0f);
            }
            else if (sHandler.bSlider.sliderStatType == SLIDER_STAT_TYPE.PERC)
            {
                Debug.Log("Val:" + sHandler.bSlider.HumanValCurrent);
                Debug.Log("Charisma:" + playerSheet.Perception);
                Tween.Value((sHandler.bSlider.HumanValCurrent - 4f) / 5f, (playerSheet.Perception - 4f) / 5f, x =>
                {
                    sHandler.bSlider.m_BGImage.fillAmount = x;

                    float realVal = (x * 5f) + 4f;



                    sHandler.bSlider.m_Value.text = realVal.ToString("F2");
                    sHandler.bSlider.m_Slider.value = x;
                    newPerc = realVal;

                }, 0.2f, 0f);
            }
        }


        // This button's own stat gets the increase: its bar is tweened from the saved value to
        // value + 1, and that +1 value is stored directly in the matching local.
        if (bSlider.sliderStatType == SLIDER_STAT_TYPE.CHA)
        {
            //---------Case Results Tween-----------
            caseResultsTweenController.BarTween(bSlider, playerSheet.Charisma, playerSheet.Charisma + 1);
            newChar = playerSheet.Charisma + 1;
        }
        else if (bSlider.sliderStatType == SLIDER_STAT_TYPE.END)
        {
            //---------Case Results Tween-----------
            caseResultsTweenController.BarTween(bSlider, playerSheet.Vigor, playerSheet.Vigor + 1);
            newEndurance = playerSheet.Vigor + 1;
        }
        else if (bSlider.sliderStatType == SLIDER_STAT_TYPE.INT)
        {
            //---------Case Results Tween-----------
            caseResultsTweenController.BarTween(bSlider, playerSheet.Intelligence, playerSheet.Intelligence + 1);
            newInt = playerSheet.Intelligence + 1;
        }
        else if (bSlider.sliderStatType == SLIDER_STAT_TYPE.PERC)
        {
            //---------Case Results Tween-----------
            caseResultsTweenController.BarTween(bSlider, playerSheet.Perception, playerSheet.Perception + 1);
            newPerc = playerSheet.Perception + 1;
        }

        // Waits 0.25 s, which is longer than the 0.2 s slider tweens, so the captured locals hold
        // the tweened end values when they are passed on.
        Wait(0.25f, () => {
            contactsLevelUpUIController.SetStats(newInt, newChar, newEndurance, newPerc);
        });

        // Re-enables the end-case button 0.05 s after the click disabled it.
        Wait(0.05f, () => {
            Debug.Log("ÇAlıştı");
            caseResultsTweenController.EndCaseButtonActivated();
        });

    }
}
