/*
 * Moves a UI element with the mouse across a canvas. When the drag ends, it hands itself to the
 * first DroppableHelper found in the canvas's GraphicRaycastHelper hit list. The first OnDrag of a
 * drag stores the current parent as attachedSlot, which DropToOrigin and the drop slot's swap use
 * later. The static draggablesFrozen flag disables dragging, dropping and returning for every
 * instance at once. ForceDragEnd stops the element from following the mouse until the left button
 * is released.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace ELVAVAN
{
    /// <summary>
    /// Buna sürüklenecek nesne
    /// atanası lazım.
    /// Bu obje hareket ettiğine raytrace atıyorr ve
    /// canavasta DroppableHelper göreceksiniz eğer süründüyseniz
    /// </summary>
    public class DraggableHelper : MonoBehaviour, IDragHandler, IEndDragHandler
    {
        public Canvas myCanvas;
        public UnityEvent OnDragStart;
        public UnityEvent OnDragOverride;
        public UnityEvent OnDragEndOverride;
        public Transform attachedSlot;
        public bool dropToOrigin;

        /// <summary>
        /// Shared by all instances. While it is true, every handler here returns without acting.
        /// </summary>
        public static bool draggablesFrozen;

        /// <summary>
        /// Set by ForceDragEnd and cleared by Update when the left button is released. While it is
        /// set, OnDrag ignores movement.
        /// </summary>
        bool forceDragEnd;
        private RectTransform rectTransform;
        private Vector2 lastMousePosition;

        private GraphicRaycastHelper rHelper;
        
        /// <summary>
        /// Counts OnDrag calls in the current drag. Zero marks the next call as the first, which
        /// fires OnDragStart.
        /// </summary>
        int dragCounter;

        private void Start()
        {
            rectTransform = GetComponent<RectTransform>();
            // The GraphicRaycastHelper must sit on the canvas's own GameObject. If it does not,
            // rHelper is null, no slot is ever hit, and the drop falls back to dropToOrigin.
            rHelper = myCanvas.GetComponent<GraphicRaycastHelper>();
            dragCounter = 0;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!draggablesFrozen)
            {
                var hit = false;
                DroppableHelper parentSLot = null;
                if (rHelper != null)
                {
                    Debug.Log("Raycast helper null değil");
                    if (rHelper.RaycastResults.Count > 0)
                    {
                        Debug.Log("Raycast result 0 değil");

                        // The first result carrying a DroppableHelper wins, in the order the
                        // raycaster listed the hits.
                        foreach (var hitObj in rHelper.RaycastResults)
                        {
                            var drop = hitObj.gameObject.GetComponent<DroppableHelper>();
                            if (drop != null)
                            {
                                parentSLot = drop;
                                hit = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("Raycast result bulamadım");
                    }
                }
                // When no slot is hit, the element only returns if dropToOrigin is set; otherwise
                // it stays where it was released. OnDragEndOverride fires in both cases.
                if (!hit) {
                    if (dropToOrigin)
                        DropToOrigin();
                } else
                    parentSLot.Initialise(this);

                OnDragEndOverride.Invoke();
                // Resetting lets the next drag fire OnDragStart again.
                dragCounter = 0;
            }

        }

        void OnDragStartInvoker()
        {
            if (!draggablesFrozen)
            {
                // The parent at drag start is the origin slot that the element returns to.
                attachedSlot = transform.parent;
                OnDragStart.Invoke();
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!forceDragEnd && !draggablesFrozen)
            {
                if (dragCounter == 0)
                    OnDragStartInvoker();

                dragCounter++;

                if (myCanvas == null)
                {
                    Debug.LogError("Choose main canvas for drag functionality");
                }
                Vector2 pos;
                // The mouse's screen point becomes a canvas-local point through the canvas camera,
                // and the next line turns it back into world space. The element can then be placed
                // by world position in any canvas render mode.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
                Vector3 max = myCanvas.transform.TransformPoint(pos);


                transform.position = new Vector3(max.x, max.y, max.z);

                OnDragOverride.Invoke();
            }
        }

        /// <summary>
        /// This does not raise OnEndDrag. It only stops movement until the button is released.
        /// </summary>
        public void ForceDragEnd()
        {
            if (!draggablesFrozen)
                forceDragEnd = true;
        }


        private void Update()
        {
            if (forceDragEnd && Input.GetMouseButtonUp(0) && !draggablesFrozen)
                forceDragEnd = false;
        }

        /// <summary>
        /// Moves the element to the slot's position without changing its parent.
        /// </summary>
        public void DropToOrigin()
        {
            if (!draggablesFrozen)
                transform.position = attachedSlot.transform.position;
        }
    }
}
