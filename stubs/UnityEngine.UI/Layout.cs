// Stand-in for UnityEngine.UI's auto layout: LayoutElement, VerticalLayoutGroup, GridLayoutGroup,
// ContentSizeFitter, LayoutRebuilder, and UnityEngine's RectOffset (a group's padding).
// As in Unity, a group lays its children out again only when it is "dirty": when it is enabled or
// its children, their sizes, its own size or its settings have changed. That happens in LateUpdate
// (standing in for the canvas update), in Canvas.ForceUpdateCanvases, or at once through
// LayoutRebuilder.ForceRebuildLayoutImmediate. Children are placed from the upper left corner;
// a vertical group keeps its children's sizes, a grid gives each child the cell size.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour
    {
        [SerializeField] bool m_IgnoreLayout;

        public bool ignoreLayout { get => m_IgnoreLayout; set => m_IgnoreLayout = value; }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] RectOffset m_Padding = new RectOffset();
        int builtSignature;
        bool built;

        public RectOffset padding { get => m_Padding; set => m_Padding = value; }

        internal float preferredHeight { get; private set; }

        internal RectTransform Rect => (RectTransform)transform;

        internal bool Active => enabled && gameObject.activeInHierarchy;

        /// <summary>The active children that take part: those without an enabled LayoutElement ignoring layout.</summary>
        internal List<RectTransform> LayoutChildren => transform.Cast<Transform>()
            .Where(t => t.gameObject.activeSelf && t is RectTransform)
            .Where(t => !t.gameObject.GetComponents<LayoutElement>().Any(e => e.enabled && e.ignoreLayout))
            .Cast<RectTransform>().ToList();

        public virtual void CalculateLayoutInputVertical() => preferredHeight = MeasureHeight(LayoutChildren);

        internal abstract float MeasureHeight(List<RectTransform> children);
        internal abstract void Arrange(List<RectTransform> children);
        internal abstract int SettingsHash();

        int Signature(List<RectTransform> children)
        {
            var hash = new HashCode();
            hash.Add(Rect.rect.size);
            hash.Add((padding.left, padding.right, padding.top, padding.bottom));
            hash.Add(SettingsHash());
            foreach (var child in children)
            {
                hash.Add(child.GetInstanceID());
                hash.Add(child.rect.size);
            }
            return hash.ToHashCode();
        }

        internal void Rebuild(bool onlyIfDirty)
        {
            if (!Active) return;
            var children = LayoutChildren;
            if (onlyIfDirty && built && Signature(children) == builtSignature) return;
            Arrange(children);
            builtSignature = Signature(children);
            built = true;
        }

        void OnEnable() => built = false;

        void LateUpdate() => Rebuild(true);

        /// <summary>Puts a child's upper left corner at the given point of this rectangle's space.</summary>
        internal static void PlaceTopLeft(RectTransform child, float x, float y)
        {
            var r = child.rect;
            child.localPosition = new Vector3(x - r.xMin, y - r.yMax, child.localPosition.z);
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] float m_Spacing;

        public float spacing { get => m_Spacing; set => m_Spacing = value; }

        internal override int SettingsHash() => m_Spacing.GetHashCode();
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        internal override float MeasureHeight(List<RectTransform> children) =>
            padding.top + padding.bottom + children.Sum(c => c.rect.height) + spacing * Mathf.Max(0, children.Count - 1);

        internal override void Arrange(List<RectTransform> children)
        {
            var r = Rect.rect;
            float y = r.yMax - padding.top;
            foreach (var child in children)
            {
                PlaceTopLeft(child, r.xMin + padding.left, y);
                y -= child.rect.height + spacing;
            }
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField] Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] Vector2 m_Spacing;

        public Vector2 cellSize { get => m_CellSize; set => m_CellSize = value; }
        public Vector2 spacing { get => m_Spacing; set => m_Spacing = value; }

        internal override int SettingsHash() => HashCode.Combine(m_CellSize, m_Spacing);

        // As many columns as fit in the width, at least one.
        int Columns
        {
            get
            {
                float width = Rect.rect.width - padding.left - padding.right;
                return Mathf.Max(1, Mathf.FloorToInt((width + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
            }
        }

        internal override float MeasureHeight(List<RectTransform> children)
        {
            int rows = (children.Count + Columns - 1) / Columns;
            return padding.top + padding.bottom + rows * m_CellSize.y + Mathf.Max(0, rows - 1) * m_Spacing.y;
        }

        internal override void Arrange(List<RectTransform> children)
        {
            var r = Rect.rect;
            int columns = Columns;
            for (int i = 0; i < children.Count; i++)
            {
                var child = children[i];
                child.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, m_CellSize.x);
                child.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, m_CellSize.y);
                PlaceTopLeft(child,
                    r.xMin + padding.left + (i % columns) * (m_CellSize.x + m_Spacing.x),
                    r.yMax - padding.top - (i / columns) * (m_CellSize.y + m_Spacing.y));
            }
        }
    }

    /// <summary>Fits the height to the preferred height of the layout group on the same object (the only way the game uses it).</summary>
    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
        public void SetLayoutVertical()
        {
            var group = GetComponent<LayoutGroup>();
            if (group == null || !group.Active) return;
            group.CalculateLayoutInputVertical();
            var rect = (RectTransform)transform;
            if (rect.rect.height != group.preferredHeight) rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, group.preferredHeight);
        }

        void LateUpdate() => SetLayoutVertical();
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) => Rebuild(layoutRoot.gameObject, false);

        /// <summary>Children first, so that a parent measures its children's fitted sizes.</summary>
        internal static void Rebuild(GameObject root, bool onlyIfDirty)
        {
            if (!root.activeInHierarchy) return;
            foreach (Transform child in root.transform.Cast<Transform>().ToList())
                Rebuild(child.gameObject, onlyIfDirty);
            foreach (var fitter in root.GetComponents<ContentSizeFitter>().Where(f => f.enabled))
                fitter.SetLayoutVertical();
            foreach (var group in root.GetComponents<LayoutGroup>())
                group.Rebuild(onlyIfDirty);
        }
    }
}
