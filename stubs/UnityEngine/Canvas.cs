// Stand-in for UnityEngine's Canvas, CanvasGroup and RectTransformUtility. Canvases are treated as
// screen-space overlays: world coordinates on a canvas are screen pixels.
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        [SerializeField] Camera m_WorldCamera;

        public Camera worldCamera { get => m_WorldCamera; set => m_WorldCamera = value; }

        /// <summary>Runs the pending (dirty) layout of every canvas now, as Unity does before drawing.</summary>
        public static void ForceUpdateCanvases()
        {
            foreach (var root in GameObject.all.Where(g => g.transform.parent == null).ToList())
                LayoutRebuilder.Rebuild(root, true);
        }
    }

    /// <summary>blocksRaycasts off hides the subtree from GraphicRaycaster; alpha is only kept.</summary>
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        [SerializeField] bool m_BlocksRaycasts = true;

        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
    }

    public static class RectTransformUtility
    {
        /// <summary>The camera is not used: the point is taken as a world point on an overlay canvas.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }

        /// <summary>No pixel snapping: the rectangle as it is.</summary>
        public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) => rectTransform.rect;
    }
}
