/*
 * Drives one stat bar, which shows a 0–1 fill as a readable value, together with three ability
 * buttons whose tweens and description text follow hover and selection. OnEnable makes every
 * button non-interactable and half transparent and shows the general description. The hover
 * handlers keep a tween handle per button so a running tween can be stopped before a new one
 * starts. isSelected decides whether a button stays enlarged and which description remains shown.
 * ChangeBGFill updates the value text, the fill and the slider together.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Pixelplacement;
using Pixelplacement.TweenSystem;

public class BarSliderController : MonoBehaviourWait
{
    public ContactsLevelUpUIController levelUPController;
    public CaseResultPageUIController caseResultsPageUIController;
    public BarSliderController[] others;
    public SLIDER_STAT_TYPE sliderStatType;
    /// <summary>
    /// Maps the fill range 0–1 onto 4–9, so a fill of 0.2 reads as 5.
    /// </summary>
    public float HumanValCurrent
    {
        get { return (m_BGImage.fillAmount * 5) + 4; }
    }
    public Slider m_Slider;
    public Image m_BGImage;
    public Text m_Value;

    /// <summary>
    /// Each array has one slot per ability button and holds that button's latest tween so it can be
    /// stopped later.
    /// </summary>
    private TweenBase[] buttonFrameColoring = new TweenBase[3];
    private TweenBase[] buttonImageColoring = new TweenBase[3];
    private TweenBase[] buttonScaling = new TweenBase[3];
    private TweenBase[] textMove = new TweenBase[3];

    public Text DescriptionText;
    /// <summary>
    /// Index 0 holds the general text and index i + 1 describes button i, so every language array
    /// needs at least four entries.
    /// </summary>
    [TextArea] public string[] descriptions;
    [TextArea] public string[] descriptionsCH;
    [TextArea] public string[] descriptionsTR;
    [TextArea] public string[] descriptionsJP;
    public Button[] AbilityButton;
    public Image[] buttonFrame;
    public Image[] buttonImage;
    public RectTransform[] abilityTexts;
    private bool[] isSelected = new bool[3];
    private int reachedButton;

    void OnEnable()
    {
        DescriptionText.text = SelectedDescription(0);
        AbilityButton[0].interactable = false;
        AbilityButton[1].interactable = false;
        AbilityButton[2].interactable = false;
        reachedButton = -1;
        AbilitiesTransparency(0.5f);
    }

    private void AbilitiesTransparency(float fl)
    {
        foreach(Image im in buttonFrame){
            im.color = new Color(1, 1, 1, fl);
        }
        foreach(Image im in buttonImage){
            im.color = new Color(1, 1, 1, fl);
        }
    }

    public void ButtonHover(int ButtonIndex)
    {
        // A selected button keeps its tweens running, and hovering over it changes nothing.
        if (buttonScaling[ButtonIndex] != null && !isSelected[ButtonIndex]){
            buttonScaling[ButtonIndex].Stop();
        }
        if (textMove[ButtonIndex] != null && !isSelected[ButtonIndex]){
            textMove[ButtonIndex].Stop();
        }
        if (!isSelected[ButtonIndex]){
            buttonScaling[ButtonIndex] = Tween.LocalScale(AbilityButton[ButtonIndex].transform, new Vector3(1.1f, 1.1f, 1.1f), 0.15f, 0, Tween.EaseLinear, Tween.LoopType.None);
            // Slides the button's label down to y = -50 while keeping its x position.
            textMove[ButtonIndex] = Tween.AnchoredPosition(abilityTexts[ButtonIndex], new Vector2(abilityTexts[ButtonIndex].anchoredPosition.x, -50), 0.15f, 0, Tween.EaseLinear, Tween.LoopType.None);
            
            // Toggling the TextShuffler off and on around the assignment makes its disable and
            // enable run with the new text already in place.
            DescriptionText.GetComponent<TextShuffler>().enabled = false;
            DescriptionText.text = SelectedDescription(ButtonIndex + 1);
            DescriptionText.GetComponent<TextShuffler>().enabled = true;
        }
    }

    /// <summary>
    /// Any language other than the four checked falls back to the English array.
    /// </summary>
    public string SelectedDescription(int index)
    {
        if (TranslationController.selectedLanguage == Language.en){
            return descriptions[index];
        }
        else if (TranslationController.selectedLanguage == Language.ch){
            return descriptionsCH[index];
        }
        else if (TranslationController.selectedLanguage == Language.jp){
            return descriptionsJP[index];
        }
        else if (TranslationController.selectedLanguage == Language.tr){
            return descriptionsTR[index];
        }
        return descriptions[index];
    }

    public void ButtonUnHover(int ButtonIndex)
    {
        // Unhovering always stops the scale tween, even on a selected button, but leaves the text
        // tween running.
        if (buttonScaling[ButtonIndex] != null){
            buttonScaling[ButtonIndex].Stop();
        }
        if (!isSelected[ButtonIndex]){
            buttonScaling[ButtonIndex] = Tween.LocalScale(AbilityButton[ButtonIndex].transform, new Vector3(1f, 1f, 1f), 0.15f, 0, Tween.EaseLinear, Tween.LoopType.None);
            textMove[ButtonIndex] = Tween.AnchoredPosition(abilityTexts[ButtonIndex], new Vector2(abilityTexts[ButtonIndex].anchoredPosition.x, 0), 0.15f, 0, Tween.EaseLinear, Tween.LoopType.None);
        }
        else{
            // A selected button is tweened back to its enlarged 1.1 scale instead of to normal
            // size.
            buttonScaling[ButtonIndex] = Tween.LocalScale(AbilityButton[ButtonIndex].transform, new Vector3(1.1f, 1.1f, 1.1f), 0.15f, 0, Tween.EaseLinear, Tween.LoopType.None);
        }
        
        // With no selection the general text is shown, and if several buttons are selected the
        // highest index wins.
        string text = SelectedDescription(0);
        for (int i = 0; i < 3; i++){
            if (isSelected[i]){
                text = SelectedDescription(i + 1);
            }
        }

        DescriptionText.GetComponent<TextShuffler>().enabled = false;
        DescriptionText.text = text;
        DescriptionText.GetComponent<TextShuffler>().enabled = true;
    }

    public void ChangeBGFill(float f)
    {
        // A fill of 0.5 shows as "6.50".
        float humanReadableStats = (f*5) + 4; 
        m_Value.text = humanReadableStats.ToString("F2");
        m_BGImage.fillAmount = f;
        Debug.Log("Fill amount of " + transform.name + ":" + f);
        // Setting the slider value raises its onValueChanged listeners whenever the value actually
        // changes.
        m_Slider.value = f;
    }
}
