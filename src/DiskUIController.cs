/*
 * Drives one argument disk in the deck and materials lists. Instantiate fills its title,
 * description, five moral-value lines and its colour from a DialogueItemEntity, and shows
 * placeholder values for evidence. Pointer enter and exit events record whether the disk is
 * hovered, and Update toggles the detail panel on a left click. The drag start and end hooks move
 * the disk out of and back into the layout while locking the shared zoomed view.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using ELVAVAN;

public class DiskUIController : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Transform onDragParent;
    public CurrentCaseController currCaseController;
    /// <summary>
    /// Indexed directly by colorIndex, so it needs an entry at every index passed in, including 7
    /// for evidence.
    /// </summary>
    public Color[] diskColorOptions;
    public int groupID;

    public TMP_Text ArgumentGroupTitle;
    public TMP_Text ArgumentDescription;
    public TMP_Text HarmCareText;
    public TMP_Text CheatFairText;
    public TMP_Text BetrayLoyalText;
    public TMP_Text SubverAuthText;
    public TMP_Text SanctDegredText;

    public GameObject panel;


    public int currentColorIndex;

    public DialogueItemEntity currenDialogueItemEntity;

    private bool isFocused;

    /// <summary>
    /// A colorIndex of 7 selects the evidence display, and any other value shows the item's real
    /// values.
    /// </summary>
    public void Instantiate(int colorIndex, DialogueItemEntity d)
    {
        groupID = d.ArgumentGroup;
        if (colorIndex != 7)
        {
            ArgumentDescription.text = d.dialogueDescription;
            // currCaseController must be assigned before this call.
            ArgumentGroupTitle.text = currCaseController.FindArgumentTitle(d);

            // +X.XX
            // -X.XX
            string toAttach = d.CareHarm < 0 ? string.Empty : "+";
            HarmCareText.text = "Harm/Care:" + toAttach + (d.CareHarm).ToString("F2");

            toAttach = d.FairnessCheating < 0 ? string.Empty : "+";
            CheatFairText.text = "Cheat./Fair.:" + toAttach + (d.FairnessCheating).ToString("F2");

            toAttach = d.LoyaltyBetrayal < 0 ? string.Empty : "+";
            BetrayLoyalText.text = "Betray./Loyal.:" + toAttach + (d.LoyaltyBetrayal).ToString("F2");

            toAttach = d.AuthoritySubversion < 0 ? string.Empty : "+";
            SubverAuthText.text = "Sub./Auth.:" + toAttach + (d.AuthoritySubversion).ToString("F2");

            toAttach = d.SanctityDegredation < 0 ? string.Empty : "+";
            SanctDegredText.text = "Sanct./Degred.:" + toAttach + (d.SanctityDegredation).ToString("F2");
        }
        else // evidences
        {
            ArgumentDescription.text = DialogueFormatHelper.FormatEvidenceText(d.dialogueDescription);
            ArgumentGroupTitle.text = "Evidence";

            HarmCareText.text = "Harm/Care: ?.?";
            CheatFairText.text = "Cheat./Fair.: ?.?";
            BetrayLoyalText.text = "Betray./Loyal.: ?.?";
            SubverAuthText.text = "Sub./Auth.: ?.?";
            SanctDegredText.text = "Sanct./Degred.: ?.?";
        }

        GetComponent<Image>().color = diskColorOptions[colorIndex];
        currentColorIndex = colorIndex;
        currenDialogueItemEntity = d;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isFocused = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isFocused = false;
    }

    /// <summary>
    /// Any left click while the pointer is over this disk flips the panel's visibility, so a second
    /// click hides it again.
    /// </summary>
    private void Update()
    {
        if (gameObject.activeSelf)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (isFocused)
                {
                    if (panel.activeSelf)
                    {
                        panel.SetActive(false);
                    }
                    else
                    {
                        panel.SetActive(true);
                    }
                }
            }
        }
    }

    public void OnDragStartActions()
    {
        // ignoreLayout stops the parent's layout group from repositioning the disk while it
        // follows the pointer.
        GetComponent<LayoutElement>().ignoreLayout = true;
        ZoomedDiskUIController.self.isLocked = true;
        ZoomedDiskUIController.self.gameObject.SetActive(false);
        // Moving the disk under onDragParent and making it the last sibling draws it above the
        // other slots during the drag.
        transform.parent = onDragParent;
        transform.SetAsLastSibling();
    }

    public void OnDragEndActions()
    {
        // The disk returns under whatever slot DraggableHelper recorded in attachedSlot. The
        // zoomed view is unlocked but not shown again.
        transform.parent = GetComponent<DraggableHelper>().attachedSlot;
        GetComponent<LayoutElement>().ignoreLayout = false;
        ZoomedDiskUIController.self.isLocked = false;
    }
}
