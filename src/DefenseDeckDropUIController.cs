/*
 * Builds and stores the player's defense deck, the argument disks dropped from the case materials
 * into a limited set of slots. The deck is a list of DialogueItemEntity kept as JSON in deck.txt
 * under the user data path. Instantiate loads it once, and each accepted drop appends an item,
 * rewrites the file and rebuilds every slot. DropSuccessCheck must run before OnDropSuccess,
 * because DroppableHelper.dropSuccess is what lets a drop through. Each rebuild also recomputes
 * the moral-value totals shown in the side texts and the "(count/limit)" label, and the ready
 * button unlocks only when the count equals the case's DeckLimit.
 */
using UnityEngine;
using ELVAVAN;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine.UI;
using TMPro;

public class DefenseDeckDropUIController : MonoBehaviour
{
    public TutorialController tController;
    public ArgumentsPageUIControllerNew argumentsPageUIController;

    public Canvas myCanvas;
    public Transform onDragParent;
    public CurrentCaseController currentCase;

    public DroppableHelper droppableHelper;

    public Transform contentTransform;

    public DeckJsonObject deck;

    public GameObject diskPrefab;

    public Button readyForCaseButton;

	public TMP_Text CareText;
	public TMP_Text HarmText;
	public TMP_Text FairnessText;
	public TMP_Text CheatingText;
	public TMP_Text LoyaltyText;
	public TMP_Text BetrayalText;
	public TMP_Text AuthorityText;
	public TMP_Text SubversionText;
	public TMP_Text SanctityText;
	public TMP_Text DegredationText;

    public TMP_Text DeckLimitsText;

    /// <summary>
    /// Running sums rebuilt by RefreshDecklist. Positive values go to the first name of each pair,
    /// zero and negative values to the second, so the second sum of each pair is never above zero.
    /// </summary>
    private float totalCare, totalHarm, totalFairness, totalCheating, totalLoyalty, totalBetrayal, totalAuthority, totalSubversion, totalSanctity, totalDegredation;

    /// <summary>
    /// Restores the saved deck if deck.txt exists; otherwise it starts with an empty list, so
    /// deck.deckItems is never null afterwards.
    /// </summary>
    public void Instantiate()
    {
        if (IOHelper.FileExists(Globals.appUserDataPath, "deck.txt", false, false))
        {
            deck = new DeckJsonObject();
            deck.deckItems = new List<DialogueItemEntity>();
            deck = JsonUtility.FromJson<DeckJsonObject>(IOHelper.GetFileString(Globals.appUserDataPath, "deck.txt"));
            RefreshDecklist();
        }
        else
        {
            deck = new DeckJsonObject();
            deck.deckItems = new List<DialogueItemEntity>();
        }

        // The limit comes from the current case, so currentCase.currentCaseEntity must already be
        // set when this runs.
        DeckLimitsText.text = "(" + deck.deckItems.Count + "/" + currentCase.currentCaseEntity.DeckLimit + ")" ;
        // shows ready for case button on update if deckitems count reaches case deck limit
        if (currentCase.currentCaseEntity.DeckLimit == deck.deckItems.Count)
        {
            readyForCaseButton.interactable = true;
        }
        else
        {
            readyForCaseButton.interactable = false;
        }
    }

    /// <summary>
    /// Accepts a drop only while the deck has a free slot. With DeckLimit 5, a deck of 4 accepts
    /// and a deck of 5 rejects.
    /// </summary>
    public void DropSuccessCheck()
    {
        if (currentCase.currentCaseEntity.DeckLimit > deck.deckItems.Count)
        {
            droppableHelper.dropSuccess = true;
        }
        else
        {
            droppableHelper.dropSuccess = false;
        }
    }

    /// <summary>
    /// Runs after a drop has been accepted and adds the dragged disk's item to the deck.
    /// </summary>
    public void OnDropSuccess()
    {
        Debug.Log("DROPPED OBJ:" + droppableHelper.draggedObj.name);

        DialogueItemEntity draggedObjectDEntity = droppableHelper.draggedObj.GetComponent<DiskUIController>().currenDialogueItemEntity;

        // if there is not an equal element with same uniquename ( same item dragged to desk)
        if (deck.deckItems.FindAll(x => x.uniqueName == draggedObjectDEntity.uniqueName).Count == 0)
        {
            deck.deckItems.Add(draggedObjectDEntity);
            Destroy(droppableHelper.draggedObj.gameObject);

            Debug.Log("Deck Count:" + deck.deckItems.Count);

            // Write File
            IOHelper.FileFill(Globals.appUserDataPath, "deck.txt", JsonUtility.ToJson(deck));

            // The destroyed disk is not moved into a slot. Its item reappears as a freshly created
            // disk during the rebuild.
            RefreshDecklist();
        }

        // The label and the button are updated even when a duplicate was rejected.
        DeckLimitsText.text = "(" + deck.deckItems.Count + "/" + currentCase.currentCaseEntity.DeckLimit + ")";

        // shows ready for case button on update if deckitems count reaches case deck limit
        if (currentCase.currentCaseEntity.DeckLimit == deck.deckItems.Count)
        {
            readyForCaseButton.interactable = true;
        }
        else
        {
            readyForCaseButton.interactable = false;
        }
    }

    // Adds cumulative treats of argument to cumulative variables
    private void IncreaseCumulatives(DialogueItemEntity d)
	{
		// For example, CareHarm values 0.5, -0.3 and 0 give totalCare 0.5 and totalHarm -0.3, with
		// the 0 added to totalHarm.
		if(d.CareHarm>0) totalCare += d.CareHarm; else totalHarm+=d.CareHarm;
		if(d.FairnessCheating>0) totalFairness += d.FairnessCheating; else totalCheating+=d.FairnessCheating;
		if(d.LoyaltyBetrayal>0) totalLoyalty += d.LoyaltyBetrayal; else totalBetrayal+=d.LoyaltyBetrayal;
		if(d.AuthoritySubversion>0) totalAuthority += d.AuthoritySubversion; else totalSubversion+=d.AuthoritySubversion;
		if(d.SanctityDegredation>0) totalSanctity += d.SanctityDegredation; else totalDegredation+=d.SanctityDegredation;
	}
    private void UpdateCumulativeTexts()
    {
        CareText.text = "+" + totalCare.ToString("F1");
		// Negative totals already print their own minus sign. A zero total prints as "-0.0", so
		// the negative column always shows a minus.
		HarmText.text = totalHarm!=0 ? totalHarm.ToString("F1") : "-" + totalHarm.ToString("F1");
		FairnessText.text = "+" + totalFairness.ToString("F1");
		CheatingText.text = totalCheating!=0 ? totalCheating.ToString("F1") : "-" + totalCheating.ToString("F1");
		LoyaltyText.text = "+" + totalLoyalty.ToString("F1");
		BetrayalText.text = totalBetrayal!=0 ? totalBetrayal.ToString("F1") : "-" + totalBetrayal.ToString("F1");
		AuthorityText.text = "+" + totalAuthority.ToString("F1");
		SubversionText.text = totalSubversion!=0 ? totalSubversion.ToString("F1") : "-" + totalSubversion.ToString("F1");
		SanctityText.text = "+" + totalSanctity.ToString("F1");
		DegredationText.text = totalDegredation!=0 ? totalDegredation.ToString("F1") : "-" + totalDegredation.ToString("F1");
	}

    // Refreshes slots, adds all dragged disks to the slots
    public void RefreshDecklist()
    {
        totalCare = 0;
		totalHarm = 0;
		totalFairness = 0;
		totalCheating = 0;
		totalCheating = 0;
		totalLoyalty = 0;
		totalBetrayal = 0;
		totalAuthority = 0;
		totalSubversion = 0;
		totalSanctity = 0;
		totalDegredation = 0;

        // Every slot is cleared and created again from deck.deckItems, so each call is a full
        // rebuild and never an incremental update.
        UIHelper.DestroyChildsOf(contentTransform);
        foreach (DialogueItemEntity d in deck.deckItems)
        {
            GameObject newObj = Instantiate(diskPrefab, contentTransform);
            newObj.GetComponent<DraggableHelper>().myCanvas = myCanvas;
            newObj.GetComponent<DiskUIController>().onDragParent = onDragParent;
            // These references are set before DiskUIController.Instantiate, which calls
            // currCaseController.FindArgumentTitle.
            newObj.GetComponent<DiskUIController>().currCaseController = currentCase;

            // Group 7 is passed as 7, which the disk shows as evidence. Other groups are wrapped
            // with % 7, so 3 stays 3 and 9 becomes colour 2.
            if (d.ArgumentGroup != 7)
                newObj.GetComponent<DiskUIController>().Instantiate(d.ArgumentGroup % 7, d);
            else
                newObj.GetComponent<DiskUIController>().Instantiate(7, d);

            IncreaseCumulatives(d);
        }

        UpdateCumulativeTexts();
    }
}
