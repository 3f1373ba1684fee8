/*
 * Each LateUpdate in OnMouse mode, while the left mouse button is held, raycasts the canvas
 * graphics under the mouse and stores the hits in RaycastResults. DraggableHelper reads that list
 * when a drag ends. Because the list is not cleared after the button is released, it still holds
 * the hits from the last frame the button was down.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ELVAVAN
{
	/// <summary>
	/// Normalde GraficRayCaster ES ile çalışmıyordu
	/// bunun canva elemanını raycastevent olarak işlemek icin kullandık.
	/// </summary>
	public class GraphicRaycastHelper : MonoBehaviour
	{
		public RaycastEventType raycastEventType;
		
        public bool debug;
        
        private GraphicRaycaster m_Raycaster;
		private PointerEventData m_PointerEventData;
		private EventSystem m_EventSystem;
        public List<RaycastResult> RaycastResults;


		void Start()
		{
			m_Raycaster = GetComponent<GraphicRaycaster>();
			// The EventSystem is read from this same GameObject, and each new PointerEventData is
			// built with it.
			m_EventSystem = GetComponent<EventSystem>();
            RaycastResults = new List<RaycastResult>();
		}

		private void LateUpdate()
		{
			if (raycastEventType == RaycastEventType.OnMouse)
			{
				if (Input.GetKey(KeyCode.Mouse0))
				{
					m_PointerEventData = new PointerEventData(m_EventSystem);
					m_PointerEventData.position = Input.mousePosition;
                    
                    // The list is cleared before each cast, so it holds only the current frame's
                    // hits and never an accumulation.
                    RaycastResults.Clear();
					m_Raycaster.Raycast(m_PointerEventData, RaycastResults);
                    if (debug)
                    {
	                    foreach (RaycastResult rr in RaycastResults)
	                    {
		                    Debug.Log("GraphRaycastHit:" + rr.gameObject.name);
	                    }
                    }
				}	
			}
		}
	}
}
