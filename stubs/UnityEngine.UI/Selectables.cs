// Stand-in for UnityEngine.UI's selectables (Selectable, Button, Toggle, Slider, InputField) and
// ScrollRect. Values live in serialized fields; setting a Toggle's isOn, a Slider's value or an
// InputField's text raises onValueChanged when the value changes. The host clicks a Button with
// onClick.Invoke() and ends an edit with onEndEdit.Invoke(text).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        // Changing the range or wholeNumbers re-clamps the value, which may raise onValueChanged.
        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value); } }

        public float value { get => m_Value; set => Set(value); }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (v == m_Value) return;
            m_Value = v;
            onValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] string m_Text = "";
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();

        public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }

        public string text
        {
            get => m_Text;
            set
            {
                value ??= "";
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>
    /// The view is this object's own rectangle; content moves inside it. A normalized position of 0
    /// shows the content's bottom (left) edge, 1 its top (right) edge. Drag and scroll move the content
    /// by the event's delta (set by the host) and keep it inside the scrollable range.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        [SerializeField] RectTransform m_Content;
        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;
        [SerializeField] float m_ScrollSensitivity = 1f;

        public RectTransform content { get => m_Content; set => m_Content = value; }

        public float horizontalNormalizedPosition { get => GetNormalized(0); set => SetNormalized(0, value); }
        public float verticalNormalizedPosition { get => GetNormalized(1); set => SetNormalized(1, value); }

        RectTransform View => (RectTransform)transform;

        // The content's extent along an axis, in the view's local space.
        (float min, float max) ContentExtent(int axis)
        {
            var corners = new Vector3[4];
            m_Content.GetWorldCorners(corners);
            float min = float.MaxValue, max = float.MinValue;
            foreach (var corner in corners)
            {
                var local = View.InverseTransformPoint(corner);
                float v = axis == 0 ? local.x : local.y;
                min = Mathf.Min(min, v);
                max = Mathf.Max(max, v);
            }
            return (min, max);
        }

        (float viewMin, float hidden, float contentMin) Measure(int axis)
        {
            var view = View.rect;
            var (min, max) = ContentExtent(axis);
            float viewMin = axis == 0 ? view.xMin : view.yMin;
            float viewSize = axis == 0 ? view.width : view.height;
            return (viewMin, max - min - viewSize, min);
        }

        float GetNormalized(int axis)
        {
            if (m_Content == null) return 0f;
            var (viewMin, hidden, contentMin) = Measure(axis);
            if (hidden <= 0f) return viewMin > contentMin ? 1f : 0f;
            return (viewMin - contentMin) / hidden;
        }

        // Content no larger than the view cannot scroll and stays where it is.
        void SetNormalized(int axis, float value)
        {
            if (m_Content == null) return;
            var (viewMin, hidden, contentMin) = Measure(axis);
            if (hidden <= 0f) return;
            float shift = viewMin - Mathf.Clamp01(value) * hidden - contentMin;
            MoveContent(axis == 0 ? new Vector3(shift, 0f) : new Vector3(0f, shift));
        }

        void MoveContent(Vector3 localShift) =>
            m_Content.position += View.TransformPoint(localShift) - View.TransformPoint(Vector3.zero);

        void MoveBy(Vector2 worldDelta)
        {
            if (m_Content == null) return;
            if (!m_Horizontal) worldDelta.x = 0f;
            if (!m_Vertical) worldDelta.y = 0f;
            m_Content.position += (Vector3)worldDelta;
            if (m_Horizontal) SetNormalized(0, GetNormalized(0));
            if (m_Vertical) SetNormalized(1, GetNormalized(1));
        }

        public void OnBeginDrag(PointerEventData eventData) { }

        public void OnDrag(PointerEventData eventData) => MoveBy(eventData.delta);

        public void OnEndDrag(PointerEventData eventData) { }

        // Scrolling up (positive y) moves the content down, towards its top.
        public void OnScroll(PointerEventData eventData) =>
            MoveBy(new Vector2(eventData.scrollDelta.x, -eventData.scrollDelta.y) * m_ScrollSensitivity);
    }
}
