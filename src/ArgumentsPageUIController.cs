/*
 * Runs the arguments page: on enable it shows the first non-empty group from the case's
 * "-arguments_found.txt" as a clickable title and fills the detail list, and the Study button then
 * calls ImproveArgument for the group on show. ImproveArgument gathers the arguments that the
 * group's found arguments lead to, tries one of them at random against the character sheet,
 * appends any result to the same file and raises notifications. It then rebuilds the page through
 * GenerateArguments. One CharacterSheet is shared by every call; it carries the time manager and
 * the case, and its values are reloaded before each rebuild. Clicking a detail line shows that
 * argument's five moral values, coloured by size.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ELVAVAN;

public class ArgumentsPageUIController : MonoBehaviour
{
    /// <summary>
    /// Created on the first OnEnable and kept afterwards, so later enables reuse the same sheet.
    /// </summary>
    CharacterSheet cSheet;
    public TutorialController tController;
    public NotificationManagerNew notificationUIController;
    public TimeManagement tManagement;

    public Transform argumentTitleContent;
    public CurrentCaseController currentCase;
    public GameObject argumentTitlePrefab;

    public TMP_Text argumentTitle;
    public TMP_Text argumentDetailPrefab;
    public Transform argumentDetailParent;


    public TMP_Text careHarmText;
    public TMP_Text sanctityDegredationText;
    public TMP_Text fairnessCheatingText;
    public TMP_Text loyaltyBetrayalText;
    public TMP_Text authoritySubversionText;

    public Color selectedColor;
    public Color normalColor;


    public Button StudyButton;

    public TMP_Text previousSelectedArgumentGroup;
    public TMP_Text previousSelectedArgument;

    private void OnEnable()
    {
        if (cSheet == null)
        {
            cSheet = new CharacterSheet();
            cSheet.tManagement = tManagement;
            cSheet.currentCase = currentCase;
        }
        // ImproveArgument can disable the Study button once a group has no more candidates, so
        // each time the page opens the button starts usable again.
        StudyButton.interactable = true;
        GenerateArguments();
    }

    private void GenerateArguments()
    {
        // Reloading the sheet before the rebuild means that stat checks in later studies see its
        // current values.
        cSheet.FillFromLocal();

        UIHelper.DestroyChildsOf(argumentTitleContent);

        // Each inner list is one group from the file, and its position in the outer list is used
        // as the group ID that ImproveArgument compares with ArgumentGroup.
        List<List<string>> foundArgs = TXTReader.GetAllLinesGroupedByIntValue(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", ":");
        int index = 0;
        // Only the first non-empty group gets a title, because of the break at the end of the if.
        // With groups [ [], [a, b] ], index reaches 1 and group 1 is shown.
        foreach (List<string> argGroup in foundArgs)
        {
            if (argGroup.Count > 0)
            {
                GameObject argGroupTextObj = Instantiate(argumentTitlePrefab, argumentTitleContent);
                int foundIndex = 0;
                foreach (string uniqueArgumentName in argGroup)
                {
                    DialogueItemEntity foundArg = currentCase.currentCaseEntity.Arguments.Find(x => x.uniqueName == uniqueArgumentName);

                    // foundIndex is not advanced in this loop, so the title comes from the group's
                    // first argument and the inner loop stops at once.
                    if (foundIndex == 0)
                    {
                        string argTitle = currentCase.FindArgumentTitle(foundArg);
                        argGroupTextObj.GetComponent<TMP_Text>().text = "- "+argTitle;
                        argGroupTextObj.GetComponent<TMP_Text>().color=selectedColor;
                        break;
                    }
                }
                argGroupTextObj.GetComponent<TMP_Text>().GetComponent<TextSizer>().Refresh();
                // The click handler captures this local copy, so it keeps this group's ID even
                // though index keeps changing.
                int indexNo = index;
                argGroupTextObj.GetComponent<Button>().onClick.AddListener(() =>
                {
                    // Only one title is highlighted at a time: the previously selected title is
                    // set back to the normal colour before the new one is coloured.
                    if(previousSelectedArgumentGroup!=null){
                     previousSelectedArgumentGroup.color=normalColor;
                    }
                    FillArgumentGroupDetails(indexNo);
                    argGroupTextObj.GetComponent<TMP_Text>().color=selectedColor;
                    previousSelectedArgumentGroup=argGroupTextObj.GetComponent<TMP_Text>();
                    // A click at tutorial step 29 moves the tutorial on to step 30.
                    if(tController.CurrentTutorialStep==29)
                    {
                        tController.Step30();
                    }
                    });

                // The details of the first group are shown right away, without waiting for a
                // click.
                FillArgumentGroupDetails(indexNo);
                break;
            }
            index++;
        }

    }


    /// <summary>
    /// Points the Study button at groupID, clears the detail list, re-reads the found-arguments
    /// file and adds a clickable line for each found argument. The heading is set from the first
    /// argument of the group whose position equals groupID.
    /// </summary>
    private void FillArgumentGroupDetails(int groupID)
    {
        StudyButton.gameObject.SetActive(true);
        // Removing the old listeners means that one click runs one study, for the group shown
        // last, and handlers do not pile up across refreshes.
        StudyButton.onClick.RemoveAllListeners();
        StudyButton.onClick.AddListener(() =>
        {
            ImproveArgument(groupID);
        }
        );
        UIHelper.DestroyChildsOf(argumentDetailParent);

        List<List<string>> foundArgs = TXTReader.GetAllLinesGroupedByIntValue(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", ":");
        int index = 0;
        foreach (List<string> argGroup in foundArgs)
        {
            if (argGroup.Count > 0)
            {
                int foundIndex = 0;
                foreach (string uniqueArgumentName in argGroup)
                {
                    DialogueItemEntity foundArg = currentCase.currentCaseEntity.Arguments.Find(x => x.uniqueName == uniqueArgumentName);

                    // Only the group at position groupID sets the heading. Detail lines are added
                    // for the found arguments of every non-empty group.
                    if (foundIndex == 0 && index == groupID)
                    {
                        string argTitle = currentCase.FindArgumentTitle(foundArg);
                        argumentTitle.text = argTitle ;
                    }
                    TMP_Text argumentItem = Instantiate(argumentDetailPrefab, argumentDetailParent);
                    argumentItem.GetComponent<TMP_Text>().text = foundArg.dialogueDescription;
                    argumentItem.GetComponent<TextSizer>().Refresh();
                    // The moral values are copied into locals so that each line's click handler
                    // shows its own argument's values.
                    float careHarm = foundArg.CareHarm;
                    float fairnessCheating = foundArg.FairnessCheating;
                    float loyaltyBetrayal = foundArg.LoyaltyBetrayal;
                    float authoritySubversion = foundArg.AuthoritySubversion;
                    float sanctityDegredation = foundArg.SanctityDegredation;
                    argumentItem.GetComponent<Button>().onClick.AddListener(() =>
                    {
                         // Works like the title highlight: the previously selected detail line
                         // goes back to the normal colour.
                         if(previousSelectedArgument!=null){
                         previousSelectedArgument.color=normalColor;
                        }
                        FillMoralVals(careHarm, fairnessCheating, loyaltyBetrayal, authoritySubversion, sanctityDegredation);
                        argumentItem.GetComponent<TMP_Text>().color=selectedColor;
                        previousSelectedArgument=argumentItem;
                        
                        int currentTutorialStep=tController.CurrentTutorialStep;
                    }
                        );
                    foundIndex++;
                }

            }
            index++;
        }
    }



    /// <summary>
    /// Writes each value to one decimal place, with a "+" in front unless it is negative, so 0
    /// shows as "+0.0" and -0.5 as "-0.5". The hue is (value + 2) * 35 degrees: -2 gives 0 (red), 0
    /// gives 70/360 and +2 gives 140/360 (green).
    /// </summary>
    private void FillMoralVals(float careHarm, float fairnessCheating, float loyaltyBetrayal, float authoritySubversion, float sanctityDegredation)
    {
        careHarmText.text = careHarm<0 ? careHarm.ToString("F1"):"+" + careHarm.ToString("F1");
        careHarmText.color = Color.HSVToRGB((careHarm + 2) * 35f / 360f, 1, 1);
        fairnessCheatingText.text = fairnessCheating <0 ? fairnessCheating.ToString("F1"):"+"+fairnessCheating.ToString("F1");
        fairnessCheatingText.color = Color.HSVToRGB((fairnessCheating + 2) * 35f / 360f, 1, 1);
        loyaltyBetrayalText.text = loyaltyBetrayal<0 ? loyaltyBetrayal.ToString("F1") : "+" +loyaltyBetrayal.ToString("F1");
        loyaltyBetrayalText.color = Color.HSVToRGB((loyaltyBetrayal + 2) * 35f / 360f, 1, 1);
        authoritySubversionText.text = authoritySubversion<0 ? authoritySubversion.ToString("F1"):"+"+authoritySubversion.ToString("F1");
        authoritySubversionText.color = Color.HSVToRGB((authoritySubversion + 2) * 35f / 360f, 1, 1);
        sanctityDegredationText.text = sanctityDegredation<0 ? sanctityDegredation.ToString("F1") : "+"+sanctityDegredation.ToString("F1");
        sanctityDegredationText.color = Color.HSVToRGB((sanctityDegredation + 2) * 35f / 360f, 1, 1);
    }

    /// <summary>
    /// Collects candidates from the found arguments of groupID: their success and default dialogues
    /// that are allowed, not restricted, not yet found and not already listed. rewards records the
    /// list positions of the success candidates. count rises by one exactly when a candidate is
    /// added, so it always equals the next position. For adds of success, default and success,
    /// rewards ends as {0, 2}.
    /// </summary>
    private void ImproveArgument(int groupID)
    {
        List<DialogueItemEntity> matchingArgs = currentCase.currentCaseEntity.Arguments.FindAll(x => x.ArgumentGroup == groupID);
        List<DialogueItemEntity> triableArgumentItems = new List<DialogueItemEntity>();
        List<int> rewards = new List<int>();
        DialogueItemEntity foundArg = null;

        int count=0;
        foreach (DialogueItemEntity potentialArg in matchingArgs)
        {
            if (currentCase.IsFoundArgument(potentialArg))
            {
                if (potentialArg.successDialogues.Count > 0)
                {
                    List<DialogueItemEntity> successDialogues = currentCase.currentCaseEntity.Arguments.FindAll(x => potentialArg.successDialogues.Contains(x.uniqueName));
                    foreach (DialogueItemEntity arg in successDialogues)
                    {
                        // A dialogue reached from several found arguments is listed only once, and
                        // already-found arguments are never offered again.
                        if (currentCase.IsAllowed(arg) && !currentCase.IsRestricted(arg) && !triableArgumentItems.Contains(arg) && !currentCase.IsFoundArgument(arg))
                        {
                            rewards.Add(count);
                            triableArgumentItems.Add(arg);
                            count++;
                        }
                    }
                }
                if (potentialArg.defaultDialogues.Count > 0)
                {
                    List<DialogueItemEntity> defaultDialogues = currentCase.currentCaseEntity.Arguments.FindAll(x => potentialArg.defaultDialogues.Contains(x.uniqueName));
                    foreach (DialogueItemEntity arg in defaultDialogues)
                    {
                        if (currentCase.IsAllowed(arg) && !currentCase.IsRestricted(arg) && !triableArgumentItems.Contains(arg) && !currentCase.IsFoundArgument(arg))
                        {
                            triableArgumentItems.Add(arg);
                            count++;
                        }
                    }
                }


            }
        }
        Debug.Log("We found " + triableArgumentItems.Count + " arguments from this argument group which is accessible (except fail args)");

        if (triableArgumentItems.Count > 0)
        {
            // Random.Range with ints excludes the upper bound, so rand runs from 0 to Count - 1.
            int rand = Random.Range(0, triableArgumentItems.Count);
            if (rewards.Contains(rand))
            {
                Debug.Log("We are trying argument item:" + triableArgumentItems[rand].dialogueTitle + " it'a SUCCESS ARGUMENT");
                cSheet.tManagement = tManagement;
                // A success candidate needs both a full stat check and the contact rule check to
                // pass. It is then recorded in the file as its name, with its group as the value
                // after ":".
                if (cSheet.CheckStatRuleGroupBinding(triableArgumentItems[rand], EStatCheckType.Full,true) && cSheet.CheckContactRuleGroupBinding(triableArgumentItems[rand].contactCheckRuleGroupBindings))
                {
                    Debug.Log("We found it.");
                    foundArg = triableArgumentItems[rand];
                    TXTReader.AddLineValue(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", foundArg.uniqueName, foundArg.ArgumentGroup.ToString(), ":");
                }
                else
                {
                    // If the success check fails, the first entry in the candidate's restricts
                    // list is taken as the result and recorded instead.
                    if (triableArgumentItems[rand].restricts.Count > 0)
                    {
                        foundArg = currentCase.currentCaseEntity.Arguments.Find(x => x.uniqueName == triableArgumentItems[rand].restricts[0]);
                        TXTReader.AddLineValue(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", foundArg.uniqueName, foundArg.ArgumentGroup.ToString(), ":");
                        Debug.Log("Success failed. So we are taking " + foundArg.dialogueTitle);
                    }
                    else
                    {
                        Debug.Log("No anti solution");
                    }

                }
                // Allowed and restricted marks are applied after both outcomes of the success
                // branch.
                currentCase.MarkDialoguesAllowed(foundArg);
                currentCase.MarkDialoguesRestricted(foundArg);
            }
            else
            {
                Debug.Log("We are trying argument item:" + triableArgumentItems[rand].dialogueTitle + " it'a DEFAULT ARGUMENT");
                cSheet.tManagement = tManagement;
                // A default candidate counts only if the same two checks pass. Otherwise foundArg
                // stays null and the study is reported as poor.
                if (cSheet.CheckStatRuleGroupBinding(triableArgumentItems[rand], EStatCheckType.Full,true) && cSheet.CheckContactRuleGroupBinding(triableArgumentItems[rand].contactCheckRuleGroupBindings))
                {
                    Debug.Log("We found it.");
                    foundArg = triableArgumentItems[rand];
                    TXTReader.AddLineValue(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", foundArg.uniqueName, foundArg.ArgumentGroup.ToString(), ":");
                    currentCase.MarkDialoguesAllowed(foundArg);
                    currentCase.MarkDialoguesRestricted(foundArg);
                }

            }

        }

        if (foundArg != null)
        {
            // Dialogues of type "potentialWitness" that the new argument allows are added to
            // "-potential_witnesses.txt" with value "1", unless they are already listed. Each one
            // added raises a notification naming its character.
            List<DialogueItemEntity> allowedPotentialWitness = currentCase.currentCaseEntity.Dialogues.FindAll(x => foundArg.allows.Contains(x.uniqueName) && x.dialogueType == "potentialWitness");
            if (allowedPotentialWitness != null)
            {
                List<string> potentialWitnessAlreadyFound = TXTReader.GetAllLinesValueRemoved(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-potential_witnesses.txt", ":");
                foreach (DialogueItemEntity potentialWitness in allowedPotentialWitness)
                {
                    if (!potentialWitnessAlreadyFound.Contains(potentialWitness.uniqueName))
                    {
                        TXTReader.AddLineValue(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-potential_witnesses.txt", potentialWitness.uniqueName, "1", ":");
                        notificationUIController.CreateNotification(ENotificationIcon.OS, TranslationController.instance.GetTranslatedNotification ("PotentialWitnessFound" ), TranslationController.instance.GetTranslatedNotification ( "PotentialWitnessFoundContent" ).Replace("{CHARACTERNAME}",potentialWitness.characterName));
                    }
                }
            }
            // A result from a different group is announced as a new argument, and one from the
            // studied group as an improvement.
            if (foundArg.ArgumentGroup != groupID)
            {
                notificationUIController.CreateNotification(ENotificationIcon.Argument, TranslationController.instance.GetTranslatedNotification ("ArgumentFound" ), TranslationController.instance.GetTranslatedNotification ( "ArgumentFoundContent" ));
            }
            else
            {
                notificationUIController.CreateNotification(ENotificationIcon.Argument, TranslationController.instance.GetTranslatedNotification ("ArgumentImproved" ), TranslationController.instance.GetTranslatedNotification ( "ArgumentImprovedContent" ));

            }
            // With more than one candidate the study can continue. When the only candidate has
            // been found, the "complete" text is used and the Study button is disabled.
            if (triableArgumentItems.Count > 1)
            {
                // {CURRENTTIME} comes from CreateTimeText and {ARGUMENTTITLE} is the title of the
                // group of the result.
                notificationUIController.CreateNotification(ENotificationIcon.OS, TranslationController.instance.GetTranslatedNotification ("SuccessfulStudy" ), TranslationController.instance.GetTranslatedNotification ( "SuccessfulStudyMore" ).Replace("{CURRENTTIME}",CreateTimeText()).Replace("{ARGUMENTTITLE}",(currentCase.FindArgumentTitle(foundArg.ArgumentGroup))));
            }
            else
            {
                notificationUIController.CreateNotification(ENotificationIcon.OS, TranslationController.instance.GetTranslatedNotification ("SuccessfulStudy" ), TranslationController.instance.GetTranslatedNotification ( "SuccessfulStudyComplete" ).Replace("{CURRENTTIME}",CreateTimeText()).Replace("{ARGUMENTTITLE}",(currentCase.FindArgumentTitle(foundArg.ArgumentGroup))));
                StudyButton.interactable=false;
            }
        }else 
        {   
            // Candidates existed but none passed, so a poor-study notice is sent using the current
            // heading.
            if (triableArgumentItems.Count > 0)
            {
               notificationUIController.CreateNotification(ENotificationIcon.OS, TranslationController.instance.GetTranslatedNotification ("PoorStudyTitle" ), TranslationController.instance.GetTranslatedNotification ( "PoorStudyContent" ).Replace("{CURRENTTIME}",CreateTimeText()).Replace("{ARGUMENTTITLE}",argumentTitle.text));
            }else 
            {
                // With no candidates at all, time still passes: 4 + 10 / Vigor minutes, rounded.
                // For example, Vigor 5 gives 6 minutes and Vigor 3 gives 7. The Study button is
                // then hidden.
                cSheet.tManagement.AddMinutes(Mathf.RoundToInt(4f + (float)(10d/cSheet.Vigor)));
                notificationUIController.CreateNotification(ENotificationIcon.OS, TranslationController.instance.GetTranslatedNotification ("StudyDeadEndTitle" ), TranslationController.instance.GetTranslatedNotification ( "StudyDeadEndContent" ).Replace("{CURRENTTIME}",CreateTimeText()));
                StudyButton.gameObject.SetActive(false);
            }
           
        }

        // Rebuilding lists any newly recorded argument and shows the first non-empty group again.
        GenerateArguments();

    }

     /// <summary>
     /// Formats the time manager's last_wasted_time in minutes. 45 gives "45 minutes", 125 gives "2
     /// hours 5 minutes", and 120 gives "2 hours " with a trailing space.
     /// </summary>
     private string CreateTimeText()
    {
        string finalText;
        int finalLastWastedTime = cSheet.tManagement.last_wasted_time;
        if (finalLastWastedTime < 60)
        {
            finalText = finalLastWastedTime.ToString() + " minutes";
        }
        else
        {
            finalText = Mathf.FloorToInt(finalLastWastedTime / 60).ToString() + " hours ";
            if (finalLastWastedTime % 60 > 0)
            {
                finalText += (finalLastWastedTime % 60).ToString() + " minutes";
            }
        }
        return finalText;
    }
}
