/*
 * Fills and shows the case results page for the current case. ResetResultsUI restores the page's
 * starting layout: it clears listeners and highlights, hides the four stat rows, and resets widths
 * and bar fills for the tween. Init counts found evidences, arguments and witnesses against their
 * totals and writes the ratios. It then creates highlight nodes for the result level, wires the
 * proceed button and starts the results tween. The found counts are read from the same per-case
 * text files that the case-file screen writes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ELVAVAN;

public class CaseResultPageUIController : MonoBehaviour {
    public GameObject ResultsCanvasObj;
    public GameObject AbilitiesCanvasObj;
    public Text ResultDescription;
    
    public CourtroomController cController;
    public List<DialogueItemEntity> playerWitnessDialogueStarts;
    public CurrentCaseController currentCaseController;
    public CaseResultsTweenController caseResultsTweenController;

    public Button ProceedButton;

    // Canvas 2 Beginning

    public Image[] evidenceImages;
    public Image[] argumentsImages;
    public Image[] coffeeImages;
    public Image[] witnessImages;
    public Text evidenceText;
    public Text argumentsText;
    public Text coffeeText;
    public Text witnessText;

    public CharacterSheet character;

    public Transform highlightParent;
    public GameObject highlightNodePrefab;

    /// <summary>
    /// Totals and found counts are recalculated on every Init. CoffeeDrink holds a random value
    /// from 1 to 5.
    /// </summary>
    public int TotalEvidences;
    public int FoundEvidences;
    public int TotalArguments;
    public int FoundArguments;
    public int TotalWitnesses;
    public int FoundWitnesses;
    public int CoffeeDrink;

    // Canvas 2 End

    public void ResetResultsUI() {
        ProceedButton.onClick.RemoveAllListeners();
        ProceedButton.GetComponentsInChildren<Text>()[0].text = "PROCEED";

        // The results canvas's first two children are made visible and the abilities canvas is
        // hidden.
        ResultsCanvasObj.transform.GetChild(0).gameObject.SetActive(true);
        ResultsCanvasObj.transform.GetChild(1).gameObject.SetActive(true);
        AbilitiesCanvasObj.gameObject.SetActive(false);

        UIHelper.DestroyChildsOf(highlightParent);

        caseResultsTweenController.IntelligenceRect.gameObject.SetActive(false);
        caseResultsTweenController.IntelligenceBarRect.gameObject.SetActive(false);
        caseResultsTweenController.IntelligenceDescriptionRect.gameObject.SetActive(false);
        caseResultsTweenController.CharismaRect.gameObject.SetActive(false);
        caseResultsTweenController.CharismaBarRect.gameObject.SetActive(false);
        caseResultsTweenController.CharismaDescriptionRect.gameObject.SetActive(false);
        caseResultsTweenController.EnduranceRect.gameObject.SetActive(false);
        caseResultsTweenController.EnduranceBarRect.gameObject.SetActive(false);
        caseResultsTweenController.EnduranceDescriptionRect.gameObject.SetActive(false);
        caseResultsTweenController.PerceptionRect.gameObject.SetActive(false);
        caseResultsTweenController.PerceptionBarRect.gameObject.SetActive(false);
        caseResultsTweenController.PerceptionDescriptionRect.gameObject.SetActive(false);

        // The header height is set to 0, and the stat labels, bars and descriptions get fixed
        // starting widths with bar fills of 0.
        caseResultsTweenController.Header.sizeDelta = new Vector2(caseResultsTweenController.Header.sizeDelta.x, 0);
        caseResultsTweenController.IntelligenceRect.sizeDelta = new Vector2(37.769f, caseResultsTweenController.IntelligenceRect.sizeDelta.y);
        caseResultsTweenController.IntelligenceBarRect.sizeDelta = new Vector2(67.635f, caseResultsTweenController.IntelligenceBarRect.sizeDelta.y);
        caseResultsTweenController.IntelligenceDescriptionRect.sizeDelta = new Vector2(775.1f, caseResultsTweenController.IntelligenceDescriptionRect.sizeDelta.y);
        caseResultsTweenController.IntelligenceBarRect.GetComponent<BarSliderController>().ChangeBGFill(0);
        
        caseResultsTweenController.CharismaRect.sizeDelta = new Vector2(37.769f, caseResultsTweenController.CharismaRect.sizeDelta.y);
        caseResultsTweenController.CharismaBarRect.sizeDelta = new Vector2(67.635f, caseResultsTweenController.CharismaBarRect.sizeDelta.y);
        caseResultsTweenController.CharismaDescriptionRect.sizeDelta = new Vector2(775.1f, caseResultsTweenController.CharismaDescriptionRect.sizeDelta.y);
        caseResultsTweenController.CharismaBarRect.GetComponent<BarSliderController>().ChangeBGFill(0);

        caseResultsTweenController.EnduranceRect.sizeDelta = new Vector2(37.769f, caseResultsTweenController.EnduranceRect.sizeDelta.y);
        caseResultsTweenController.EnduranceBarRect.sizeDelta = new Vector2(67.635f, caseResultsTweenController.EnduranceBarRect.sizeDelta.y);
        caseResultsTweenController.EnduranceDescriptionRect.sizeDelta = new Vector2(775.1f, caseResultsTweenController.EnduranceDescriptionRect.sizeDelta.y);
        caseResultsTweenController.EnduranceBarRect.GetComponent<BarSliderController>().ChangeBGFill(0);
        
        caseResultsTweenController.PerceptionRect.sizeDelta = new Vector2(37.769f, caseResultsTweenController.PerceptionRect.sizeDelta.y);
        caseResultsTweenController.PerceptionBarRect.sizeDelta = new Vector2(67.635f, caseResultsTweenController.PerceptionBarRect.sizeDelta.y);
        caseResultsTweenController.PerceptionDescriptionRect.sizeDelta = new Vector2(775.1f, caseResultsTweenController.PerceptionDescriptionRect.sizeDelta.y);
        caseResultsTweenController.PerceptionBarRect.GetComponent<BarSliderController>().ChangeBGFill(0);
    }

    /// <summary>
    /// Builds the results page from the verdict data. highestJuryIndex and lowestJuryIndex index
    /// both the courtroom's random name list and its jury images.
    /// </summary>
    public void Init(string resultTitle, string resultDescription, List<HighlightMessageEntity> HighlightMessages, int highestJuryIndex, int lowestJuryIndex, int resultLevel) {
        character = new CharacterSheet();
        character.FillFromLocal();

        // Generate Results Data Start
        TotalEvidences = currentCaseController.currentCaseEntity.Evidences.Count;
        FoundEvidences = GetEvidencesFound();

        // Only player-character arguments with a non-empty ArgumentTitle count toward the argument
        // total.
        TotalArguments = currentCaseController.currentCaseEntity.Arguments.FindAll(x => x.characterName == "Player Character" && x.ArgumentTitle != string.Empty).Count;
        FoundArguments = GetArgumentsFound();

        TotalWitnesses = currentCaseController.TotalWitnesses;
        FoundWitnesses = currentCaseController.TotalWitnessesFound;

        // The integer Range excludes its upper bound, so the value is 1 to 5, matching the "/ 5"
        // shown.
        CoffeeDrink = UnityEngine.Random.Range(1, 6);

        ResultDescription.text = cController.GetTranslated("It's a ") + resultTitle + ". " + resultDescription;

        // Start
        evidenceText.text = "(" + FoundEvidences.ToString() + " / " + TotalEvidences.ToString() + ")";
        argumentsText.text = "(" + FoundArguments.ToString() + " / " + TotalArguments.ToString() + ")";
        witnessText.text = "(" + FoundWitnesses.ToString() + " / " + TotalWitnesses.ToString() + ")";
        coffeeText.text = "(" + CoffeeDrink + " / 5)";

        Debug.Log("Highlightlar:" + HighlightMessages.Count);
        foreach (HighlightMessageEntity highlightEntity in HighlightMessages) {
            // Level 0 highlights are always shown, and the others only when their level equals
            // resultLevel.
            if (highlightEntity.Level == 0 || highlightEntity.Level == resultLevel) {
                HighlightNodeUIController node = Instantiate(highlightNodePrefab, highlightParent).GetComponent<HighlightNodeUIController>();
                node.Content.text = highlightEntity.Content;
                node.Title.text = highlightEntity.Title;

                // Hue & Saturation & Brightness
                float hue = UnityEngine.Random.Range(0f, 1f);
                float saturation = 0.2f;
                float brightness = 0.3f;
                Color color = Color.HSVToRGB(hue, saturation, brightness);
                node.BackgroundGradient.color = color;

                // The jury highlights are recognised by comparing the title with the translated
                // strings. They take the speaker name, image and a strong blue or red frame from
                // the given jury index.
                if (highlightEntity.Title == cController.GetTranslated("Most Agreeable Jury")) {
                    node.Speaker.text = cController.courtroomCalculations.randomName[highestJuryIndex];
                    node.FrameImage.color = cController.courtroomUIController.barBlueStrong;
                    node.ProfileImage.sprite = cController.courtroomUIController.JuryImages[highestJuryIndex].sprite;
                }
                else if (highlightEntity.Title == cController.GetTranslated("Most Disagreeable Jury")) {
                    node.Speaker.text = cController.courtroomCalculations.randomName[lowestJuryIndex];
                    node.FrameImage.color = cController.courtroomUIController.barRedStrong;
                    node.ProfileImage.sprite = cController.courtroomUIController.JuryImages[lowestJuryIndex].sprite;
                }
                else {
                    node.Speaker.text = highlightEntity.Speaker;
                    node.FrameImage.color = new Color(0.5f, 0.5f, 0.5f, 1f);
                    // Other highlights keep their own speaker, get a grey frame and a random jury
                    // image. The integer Range upper bound is exclusive, so the index stays within
                    // the array.
                    node.ProfileImage.sprite = cController.courtroomUIController.JuryImages[UnityEngine.Random.Range(0, cController.courtroomUIController.JuryImages.Length)].sprite;
                }

            }
        }

        // The listener removes all listeners when clicked, so one click closes the results only
        // once per Init.
        ProceedButton.onClick.AddListener(() => 
        {
            caseResultsTweenController.CloseCaseResults();
            ProceedButton.onClick.RemoveAllListeners();
        });

        caseResultsTweenController.InitialiseCaseResults();
        ResultsCanvasObj.SetActive(true);
    }

    /// <summary>
    /// Counts the keys in the case's "-evidences_found.txt", or returns 0 when the file does not
    /// exist. A file with three evidence keys gives 3.
    /// </summary>
    private int GetEvidencesFound() {
        if (IOHelper.FileExists(Globals.takenCasesDirectory, currentCaseController.CurrentCaseFileName + "-evidences_found.txt", false)) {
            return TXTReader.GetAllKeys(Globals.takenCasesDirectory, currentCaseController.CurrentCaseFileName + "-evidences_found.txt", ":").Count;
        }
        return 0;
    }

    /// <summary>
    /// Counts the keys in "-arguments_found.txt" the same way, and returns 0 without the file.
    /// </summary>
    private int GetArgumentsFound() {
        if (IOHelper.FileExists(Globals.takenCasesDirectory, currentCaseController.CurrentCaseFileName + "-arguments_found.txt", false)) {
            return TXTReader.GetAllKeys(Globals.takenCasesDirectory, currentCaseController.CurrentCaseFileName + "-arguments_found.txt", ":").Count;
        }
        return 0;
    }
}
