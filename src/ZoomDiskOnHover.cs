/*
 * Shows the shared zoomed disk view while the pointer is over this object, and hides it on exit,
 * on Start and on disable. When a tutorial controller is set, hovering does nothing at step 30,
 * and leaving keeps the view open at steps 30 and 43.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ZoomDiskOnHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public TutorialController tController;

    public bool isLeft;
    public void Start()
    {
        // Relies on ZoomedDiskUIController.self having already been assigned in that class's
        // Start.
        ZoomedDiskUIController.HideZoomedDisk();
    }

    private void OnDisable()
    {
        ZoomedDiskUIController.HideZoomedDisk();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (tController != null) 
        { 
            if(tController.CurrentTutorialStep != 30)
            {
                ZoomedDiskUIController.ShowZoomedDisk(gameObject);
            }
        } 
        else 
        { 
            ZoomedDiskUIController.ShowZoomedDisk(gameObject);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (tController != null)
        {
            if (tController.CurrentTutorialStep != 30 && tController.CurrentTutorialStep != 43)
            {
                ZoomedDiskUIController.HideZoomedDisk();
            }
        }
        else
        {
            ZoomedDiskUIController.HideZoomedDisk();
        }
    }
}
