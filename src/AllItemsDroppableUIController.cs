/*
 * Fills a tray with draggable disks for the arguments listed in the case's "-arguments_found.txt"
 * file that are not yet in the defense deck, and receives drop events through a shared
 * DroppableHelper. Instantiate reads the current case, the deck, the disk prefab, the canvas and
 * the drag parent from DefenseDeckDropUIController, so that controller must be set up before
 * Instantiate runs. DropSuccessCheck sets the helper's dropSuccess flag. OnDropSuccess only logs
 * the dragged object and reads the entity held by its disk.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using ELVAVAN;

public class AllItemsDroppableUIController : MonoBehaviour
{
    public DefenseDeckDropUIController defenseDeckDropUIController;
    public ArgumentsPageUIControllerNew argumentsPageController;
    public DroppableHelper droppableHelper;
    public TMP_Text deckLimit;

    /// <summary>
    /// Lays one disk on the tray for each found argument that is not in the deck, made as the deck
    /// makes its own, so it can be dragged into the deck.
    /// </summary>
    public void Instantiate()
    {
        CurrentCaseController currentCase = defenseDeckDropUIController.currentCase;
        // Clearing the old disks first means that repeated calls rebuild the tray instead of
        // adding duplicates.
        UIHelper.DestroyChildsOf(transform);
        // Without a found-arguments file the tray stays empty.
        if (!IOHelper.FileExists(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", false, false))
            return;
        foreach (var lines in TXTReader.GetAllLinesGroupedByIntValue(Globals.takenCasesDirectory, currentCase.CurrentCaseFileName + "-arguments_found.txt", ":"))
        {
            foreach (string uniqueName in lines)
            {
                DialogueItemEntity d = currentCase.currentCaseEntity.Arguments.Find(x => x.uniqueName == uniqueName);
                // Names that match no argument of the case, and arguments already in the deck, get
                // no disk, so an argument never shows both on the tray and in the deck.
                if (d == null || defenseDeckDropUIController.deck.deckItems.Exists(x => x.uniqueName == uniqueName))
                    continue;
                GameObject newObj = Instantiate(defenseDeckDropUIController.diskPrefab, transform);
                // Each disk gets the deck's canvas, drag parent and case before its own
                // Instantiate call, so it is set up the same way as the deck's disks.
                newObj.GetComponent<DraggableHelper>().myCanvas = defenseDeckDropUIController.myCanvas;
                newObj.GetComponent<DiskUIController>().onDragParent = defenseDeckDropUIController.onDragParent;
                newObj.GetComponent<DiskUIController>().currCaseController = currentCase;
                // The group number is folded into the range 0 to 7: group 7 stays 7, group 9
                // becomes 2 and group 14 becomes 0.
                newObj.GetComponent<DiskUIController>().Instantiate(d.ArgumentGroup != 7 ? d.ArgumentGroup % 7 : 7, d);
            }
        }
    }

    public void DropSuccessCheck()
    {
        // Setting dropSuccess here lets the helper know that this tray accepted the drop.
        droppableHelper.dropSuccess = true;
    }

    public void OnDropSuccess()
    {
        Debug.Log("DROPPED OBJ:" + droppableHelper.draggedObj.name);
        Diskable droppedDisk = droppableHelper.draggedObj.GetComponent<DiskUIController>().currenDialogueItemEntity;
    }


}
