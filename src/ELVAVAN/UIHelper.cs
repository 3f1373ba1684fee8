/*
 * Static UI utilities: snapping a vertically laid-out ScrollRect to the bottom of its content, and
 * clearing a transform's children.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ELVAVAN
{
    public class UIHelper : MonoBehaviour
    //this class has some UI helpers for the project
    {
        public static void ScrollRectToBottom(ScrollRect sRect)
        {
            // Layout is rebuilt first so the content height includes items added this frame;
            // otherwise position 0 would land on the old bottom. The content must carry a
            // VerticalLayoutGroup and a ContentSizeFitter.
            Canvas.ForceUpdateCanvases();
            sRect.content.GetComponent<VerticalLayoutGroup>().CalculateLayoutInputVertical();
            sRect.content.GetComponent<ContentSizeFitter>().SetLayoutVertical();
            sRect.verticalNormalizedPosition = 0f;
        }

        public static void DestroyChildsOf(Transform Parent)
        {
            foreach (Transform child in Parent)
            {
                // Destroy is deferred to the end of the frame, so the children stay in place while
                // the loop walks them.
                Destroy(child.gameObject);
            }
        }


    }
}
