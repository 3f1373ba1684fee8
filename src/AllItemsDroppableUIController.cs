using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using ELVAVAN;

/// <summary>
/// Drop target for disks; other code marks a drop as successful through the shared helper.
/// </summary>
public class AllItemsDroppableUIController : MonoBehaviour
{
    public DefenseDeckDropUIController defenseDeckDropUIController;
    public ArgumentsPageUIControllerNew argumentsPageController;
    public DroppableHelper droppableHelper;
    public TMP_Text deckLimit;

    public void DropSuccessCheck()
    {
        droppableHelper.dropSuccess = true;
    }

    public void OnDropSuccess()
    {
        Debug.Log("DROPPED OBJ:" + droppableHelper.draggedObj.name);
        // Reads the dropped disk's entity, so the dragged object must carry a DiskUIController;
        // the value is not used afterwards.
        Diskable droppedDisk = droppableHelper.draggedObj.GetComponent<DiskUIController>().currenDialogueItemEntity;
    }


}
