/*
 * Drives the notepad list of key-dialogue notes for either a phone call or the courtroom. Toggle
 * rebuilds the list before playing the open animation: outside the courtroom from the case's saved
 * key-dialogue file filtered to the current call subject, inside it from the courtroom's key
 * dialogues filtered to the current witness. Each note is a prefab instance whose button is kept
 * in NavButtons, which LockState uses to enable or disable the notes together. Clicking a note
 * replays its dialogue, in a call through delayed chat messages and tutorial gates, in the
 * courtroom through an attorney speech that hands the dialogue to the courtroom controller.
 */
using ELVAVAN;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class NotepadUIController : MonoBehaviourWait
{
    public TutorialController tController;

    public CourtroomController courtroomController;
    public CallPageUIController callPageUIController;
    public CurrentCaseController currentCaseController;
    public Transform contentTransform;


    public AnimController aController;

    public GameObject NoteObjectPrefab;

    public string previousSubjectName = string.Empty;

    public List<Button> NavButtons;

    public bool isCourtroom;

    public bool isOpen = false;

    public bool isAllowedOnTut = false;

    public bool lockState = false;

    /// <summary>
    /// lockState mirrors the last call; Toggle checks it before refilling the courtroom list.
    /// </summary>
    public void LockState(bool isLock)
    {
       foreach(Button b in NavButtons)
        {
            b.interactable = !isLock;
        }

        lockState = isLock;

        Debug.Log("Lock state " + isLock);
    }

    /// <summary>
    /// Same as LockState(bool) except that the button at specialIndex gets the opposite state; e.g.
    /// LockState(true, 2) disables every note but the third, which becomes interactable.
    /// </summary>
    public void LockState(bool isLock, int specialIndex)
    {
        int i = 0;

        foreach(Button b in NavButtons)
        {
            if(i != specialIndex)
            {
                b.interactable = !isLock;
            }
            else
            {
                b.interactable = isLock;
            }


            i++;
        }

        lockState = isLock;
    }

    public void Toggle()
    {

        // Refilling happens only on open; closing just plays the animation and leaves the notes in
        // place.
        if (!isOpen)
        {

            if (!isCourtroom)
            {
                FillNotePad();
            }
            else
            {
                // Skipped while locked: a refill would discard the locked buttons and create new
                // ones that LockState has not touched.
                if(!lockState)
                FillCourtroomNotePad();
            }


            aController.PlayAnim("Open");
            isOpen = true;
        }
        else
        {
            aController.PlayAnim("Close");
            isOpen = false;
        }
        
    }

    public void FillCourtroomNotePad()
    {
        // The courtroom list is always rebuilt from scratch, clearing NavButtons and the note
        // objects together so the list holds only buttons of notes that exist.
        NavButtons.Clear();
        UIHelper.DestroyChildsOf(contentTransform);
        

        // Without a current witness the list stays empty.
        if (courtroomController.turnHelper.currentWitness != null)
        {

            foreach (DialogueItemEntity d in courtroomController.keyDialogues)
            {
                if (d.characterName == courtroomController.turnHelper.currentWitness.characterName)
                {
                    AddCourtroomNoteItem(d);
                }
                else
                {
                    Debug.Log(d.characterName);
                    Debug.Log(courtroomController.turnHelper.currentWitness.characterName);
                }
            }
        }
        else
        {
            Debug.Log("WITNESS NULL WITNESS");
        }

    }

    public void FillNotePad()
    {
        // Nothing happens unless the current case has a saved key-dialogue file. The list is
        // cleared only when the subject changed since the last fill or there is no subject, so
        // reopening for the same subject keeps existing notes and only adds new ones.
        if (IOHelper.FileExists(Globals.takenCasesDirectory, currentCaseController.CurrentCaseFileName + "-key_dialogues.txt"))
        {
            Debug.Log("File exists");
            if (previousSubjectName != string.Empty)
            {
                if (callPageUIController.subject != null)
                {
                    if (previousSubjectName != callPageUIController.subject.characterName)
                    {
                        Debug.Log("Sildi");
                        NavButtons.Clear();
                        UIHelper.DestroyChildsOf(contentTransform);
                    }
                }
            }

            if (callPageUIController.subject != null)
            {
                Debug.Log("Null değil");
                foreach (string x in TXTReader.GetAllLinesValueRemoved(Globals.takenCasesDirectory, currentCaseController.CurrentCaseFileName + "-key_dialogues.txt", ":"))
                {
                    //Get key dialogue by uniqueName and check if the key dialogue belongs to currently selected subject
                    DialogueItemEntity d = currentCaseController.currentCaseEntity.KeyDialogues.Find(k => k.uniqueName == x);
                    if (d.characterName == callPageUIController.subject.characterName)
                    {
                        Debug.Log("Character name subject name ile aynı");
                        // The duplicate check is by substring: a note whose text contains this
                        // title counts as present, so a title contained in a longer title already
                        // listed is skipped as well.
                        bool cont = false;
                        foreach (Button c in NavButtons)
                        {
                            if (c.GetComponent<Text>().text.Contains(d.dialogueTitle))
                            {
                                cont = true;
                            }
                        }

                        if (!cont)
                        {
                            AddNoteItem(d);
                        }
                    }
                    else
                    {
                        Debug.Log("Farklı");
                        Debug.Log(d.characterName);
                        Debug.Log(callPageUIController.subject.characterName);
                    }
                }

                // Remembered after filling so the next open can tell whether the subject changed.
                previousSubjectName = callPageUIController.subject.characterName;
            }
            else
            {
                Debug.Log("AMK");
                NavButtons.Clear();
                UIHelper.DestroyChildsOf(contentTransform);
            }
        }
    }


    public void AddCourtroomNoteItem(DialogueItemEntity d)
    {
        Debug.Log("Eklenen: - " + d.dialogueTitle);
        GameObject go = Instantiate(NoteObjectPrefab, contentTransform);
        go.GetComponent<Text>().text = "-" + d.dialogueTitle;
        // Attached before the typewriter is enabled, so it is in place when the note's typing
        // finishes and stops the notepad writing sound.
        go.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
        {
            NotepadSoundsController.EndRandomWritingSound();
        });
        go.GetComponent<TypeWriterClassic>().enabled = true;
        NavButtons.Add(go.GetComponent<Button>());


        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Clicking a courtroom note clears the pending argument, stat selection, hexagon
            // colouring, probability texts and answer buttons, and locks every note until the
            // attorney's speech ends.
            courtroomController.dialogueEndReached = false;

            LockState(true);


            courtroomController.courtroomArgumentsUIController.selectedArgEntity = null;
            HexagonUIController.selectedStatIndex = -1;

            HexagonUIController.instance.HideSkills();

            HexagonUIController.instance.ResetClicks();
            DialogueItemEntity nullEntity = new DialogueItemEntity();

            HexagonUIController.instance.ColorHexagon(nullEntity, 0.15f);
            courtroomController.ResetProbabilityTexts();

            UIHelper.DestroyChildsOf(courtroomController.GetComponent<ChatUIController>().AnswerParentTransform);

            DialogueItemEntity curr = d;
            // When the speech finishes, the notes are unlocked, the interrupted flag is cleared,
            // the player's action bar is hidden and cleared, and ProgressFunction continues with
            // the chosen dialogue.
            courtroomController.courtroomUIController.Speech(EChatType.AttorneyDialogue, courtroomController.cSheet.CharacterFirstName,
                courtroomController.GetTranslated("I want to continue with a different line of questioning. Remind us " ) + curr.dialogueTitle
                , () =>
                {
                    LockState(false);
                    courtroomController.isWitnessSpeechInterrupted = false;


                    courtroomController.courtroomUIController.HideActionBarButtons("player", new UnityEngine.Events.UnityAction(courtroomController.courtroomUIController.ClearActionBar), 0.15f);
                    courtroomController.ProgressFunction(true, curr);
                }
                );
        });
    }

    public void AddNoteItem(DialogueItemEntity d)
    {
        GameObject go = Instantiate(NoteObjectPrefab, contentTransform);
        go.GetComponent<Text>().text = "-" + d.dialogueTitle;
        go.GetComponent<TypeWriterClassic>().OnWritingFinished.AddListener(() =>
        {
            NotepadSoundsController.EndRandomWritingSound();
        });
        go.GetComponent<TypeWriterClassic>().enabled = true;
        NavButtons.Add(go.GetComponent<Button>());


        // Tutorial step 10 locks the notes and, 3.5 seconds later, highlights this new note and
        // unlocks them; step 16 locks them with no unlock here.
        if (tController.CurrentTutorialStep == 10)
        {
            LockState(true);

            Wait(3.5f, () =>
            {
                go.GetComponent<HighlighterTween>().Highlight();
                LockState(false);
            });

        }
        else if (tController.CurrentTutorialStep == 16) 
        {
            LockState(true);
        }
        else
        {
            Debug.Log("CURRENT STEP:" + tController.CurrentTutorialStep);
        }


        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Clicks do nothing before step 11 unless isAllowedOnTut is set, and the dialogue with
            // that one uniqueName stays inert until the step passes 45.
            if(tController.CurrentTutorialStep > 10 || isAllowedOnTut)
            {
                if (tController.CurrentTutorialStep > 45 || d.uniqueName != "iW37H8IZ2Ag")
                {
                    // Reachable at step 10 only through isAllowedOnTut: stops the highlight,
                    // advances the tutorial to step 11, consumes the permission and locks the
                    // notes.
                    if (tController.CurrentTutorialStep == 10)
                    {
                        go.GetComponent<HighlighterTween>().StopHighlight();

                        tController.Step11();




                        isAllowedOnTut = false;
                        LockState(true);
                    }
                    else if (tController.CurrentTutorialStep >= 45)
                    {
                        LockState(true);
                    }

                    // The replay clears the answer buttons and posts an attorney line with the
                    // title filled into %topic%.
                    UIHelper.DestroyChildsOf(callPageUIController.AnswerParent);
                    callPageUIController.GetComponent<ChatUIController>().CreateDialogueItem("..", TranslationController.instance.GetTranslated("Ok. Let's go back to %topic%", 
                        new string[] { d.dialogueTitle }), EChatType.AttorneyDialogue);

                    UIHelper.ScrollRectToBottom(callPageUIController.ChatHistoryScrollRect);

                    // Both timers start at the click, so the client's "Sure." appears at 3.5
                    // seconds and the dialogue itself one second later.
                    Wait(3.5f, () =>
                    {
                        callPageUIController.GetComponent<ChatUIController>().CreateDialogueItem(d.characterName, TranslationController.instance.GetTranslated("Sure."), EChatType.ClientDialogue);

                        UIHelper.ScrollRectToBottom(callPageUIController.ChatHistoryScrollRect);
                    });

                    Wait(4.5f, () =>
                    {
                        // Dialogues spoken by "Player Character" are replayed as attorney lines,
                        // all others as client lines.
                        if (d.characterName == "Player Character")
                        {
                            callPageUIController.CreateDialogue(d, EChatType.AttorneyDialogue);
                        }
                        else
                        {
                            callPageUIController.CreateDialogue(d, EChatType.ClientDialogue);
                        }


                        UIHelper.ScrollRectToBottom(callPageUIController.ChatHistoryScrollRect);
                    });
                }
            }

        });
    }

}
