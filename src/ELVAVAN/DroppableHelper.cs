using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace ELVAVAN
{
    [RequireComponent(typeof(RectTransform))]
    public class DroppableHelper : MonoBehaviour
    {
        public DraggableHelper draggedObj;
        /// <summary>
        /// The item currently sitting in this slot, found among its children.
        /// </summary>
        public DraggableHelper droppedObj;

        /// <summary>
        /// With anythingCanDrop off, listeners on this event must set dropSuccess to true to accept
        /// the drop; otherwise it fails.
        /// </summary>
        public UnityEvent DropSuccessCheck;
        public UnityEvent OnDropSuccess;
        public UnityEvent OnDropFail;
        public bool anythingCanDrop;
        public bool swapObjects;
        public bool snapToOrigin;
        public bool backToDragStartOnFail;
        
        public bool MakeChildOfSlotOnSuccess;

        [HideInInspector] public bool dropSuccess;

        /// <summary>
        /// Initialising droppedObj(which is the first child of the current slot), and set the dropSuccess to false
        /// </summary>
        public void Start()
        {
            droppedObj = GetComponentInChildren<DraggableHelper>();
            dropSuccess = false;
        }

        /// <summary>
        /// Determining whether the dragvable object can be dropped into the slot, we determine it by setting anythingCanDrop
        /// to false from the editor. If the anythingCanDrop is false, then the developer should make some coding and return to this
        /// initialise method with droppedSucces = true complation.
        /// if dropSuccess == true that means we can run to OnDropSucessM method.
        /// if not, we can execute OnDropFail actions and objects back to DragStart.
        /// </summary>
        /// <param name="draggable"></param>
        public void Initialise(DraggableHelper draggable)
        {
            draggedObj = draggable;
            
            if (!anythingCanDrop)
            {
                // Listeners run synchronously, so dropSuccess is read right after they return.
                DropSuccessCheck.Invoke();
            }
            else
            {
                dropSuccess = true;
            }

            if (dropSuccess)
            {
                if (snapToOrigin)
                {
                    draggedObj.transform.position = transform.position;
                }

                // Reparenting happens before OnDropSuccessM so its child lookup sees the new item.
                if (MakeChildOfSlotOnSuccess)
                {
                    MakeChildOfSlot();
                }

                OnDropSuccessM();
            }
            else
            {
                if (backToDragStartOnFail)
                    draggedObj.DropToOrigin();
                OnDropFail.Invoke();
            }
        }

        private void OnDropSuccessM()
        {
            // The old occupant moves to the dragged item's starting slot before droppedObj is
            // looked up again.
            if (droppedObj != null && droppedObj.transform.IsChildOf(transform) && swapObjects)
            {
                SwapObjects();
            }

            // GetComponentInChildren returns the first match, so with two items still under this
            // slot the result depends on child order.
            droppedObj = GetComponentInChildren<DraggableHelper>();
            OnDropSuccess.Invoke();
            // Reset so the next drop starts unaccepted and must be approved again.
            dropSuccess = false;
        }

        /// <summary>
        /// This method has been created for setting parent of slots after drop success and debugging sanitation
        /// </summary>
        private void SwapObjects()
        {
            Debug.Log("SWAPDE HATA");
            droppedObj.transform.parent = draggedObj.attachedSlot;
            droppedObj.transform.position = draggedObj.attachedSlot.position;
            // Assumes the starting slot also carries a DroppableHelper; it is refreshed so its
            // droppedObj names the swapped-in item.
            draggedObj.attachedSlot.GetComponent<DroppableHelper>().droppedObj = draggedObj.attachedSlot.GetComponentInChildren<DraggableHelper>();
        }

        public void MakeChildOfSlot()
        {
            draggedObj.transform.parent = transform;
        }
    }
}
