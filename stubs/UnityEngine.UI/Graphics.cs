// Stand-in for UnityEngine.UI's graphics (Graphic, MaskableGraphic, Image, Text) and the
// GraphicRaycaster. Nothing is drawn: a graphic keeps the state it is given in serialized fields,
// so Instantiate copies it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Material m_Material;
        [SerializeField] bool m_RaycastTarget = true;
        static Material defaultMaterial;

        public virtual Color color { get => m_Color; set => m_Color = value; }

        /// <summary>As in Unity, a graphic without a material of its own answers the shared default UI material.</summary>
        public virtual Material material
        {
            get => m_Material != null ? m_Material : defaultMaterial ??= new Material((Shader)null) { name = "Default UI Material" };
            set => m_Material = value;
        }

        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        [SerializeField] bool m_PreserveAspect;
        [SerializeField] float m_PixelsPerUnitMultiplier = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public bool preserveAspect { get => m_PreserveAspect; set => m_PreserveAspect = value; }
        public float pixelsPerUnitMultiplier { get => m_PixelsPerUnitMultiplier; set => m_PixelsPerUnitMultiplier = Mathf.Max(0.01f, value); }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;

        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize { get => m_FontSize; set => m_FontSize = value; }
    }

    /// <summary>
    /// Answers the active, enabled raycast-target graphics under this canvas whose rectangle contains
    /// the pointer position, topmost (latest in hierarchy order) first. A CanvasGroup with
    /// blocksRaycasts off hides its subtree, as in Unity.
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : UIBehaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var corners = new Vector3[4];
            var hits = new List<GameObject>();
            foreach (var go in gameObject.SelfAndDescendants())
            {
                if (!go.activeInHierarchy || BlockedByGroup(go.transform)) continue;
                var graphic = go.GetComponents<Graphic>().FirstOrDefault(g => g.enabled && g.raycastTarget);
                if (graphic == null) continue;
                graphic.rectTransform.GetWorldCorners(corners);
                var p = eventData.position;
                if (p.x >= corners.Min(c => c.x) && p.x <= corners.Max(c => c.x) && p.y >= corners.Min(c => c.y) && p.y <= corners.Max(c => c.y))
                    hits.Add(go);
            }
            for (int i = hits.Count - 1; i >= 0; i--)
                resultAppendList.Add(new RaycastResult { gameObject = hits[i] });
        }

        /// <summary>Whether a CanvasGroup on the object or above it lets no pointer through; the host's clicks ask it too.</summary>
        public static bool BlockedByGroup(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.gameObject.GetComponents<CanvasGroup>().Any(g => g.enabled && !g.blocksRaycasts)) return true;
            return false;
        }
    }
}
