// Stand-in for Unity's UI controls (Selectable, Button, Toggle, ScrollRect): they hold their state; the host clicks
// through OnPointerClick and sets Toggle.isOn / ScrollRect.horizontalNormalizedPosition.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>
        /// A click only counts on an active, enabled and interactable control, as in Unity.
        /// </summary>
        protected bool CanClick()
        {
            return IsActive() && interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!CanClick())
            {
                return;
            }
            m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_IsOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>
        /// Raises onValueChanged only when the value changes.
        /// </summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!CanClick())
            {
                return;
            }
            isOn = !isOn;
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        private float m_HorizontalNormalizedPosition;

        public ScrollRectEvent onValueChanged = new ScrollRectEvent();

        public RectTransform content { get; set; }

        public Vector2 velocity { get; set; }

        /// <summary>
        /// Raises onValueChanged with (value, 0) when the value changes.
        /// </summary>
        public float horizontalNormalizedPosition
        {
            get { return m_HorizontalNormalizedPosition; }
            set
            {
                if (m_HorizontalNormalizedPosition == value)
                {
                    return;
                }
                m_HorizontalNormalizedPosition = value;
                onValueChanged.Invoke(new Vector2(value, 0));
            }
        }
    }
}
