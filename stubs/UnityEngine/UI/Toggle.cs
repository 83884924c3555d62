// Stand-in for Unity's UnityEngine.UI.Toggle: an on/off control raising onValueChanged when isOn changes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        private bool m_IsOn = true;

        // As in Unity: setting a different value raises onValueChanged.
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
                onValueChanged.Invoke(m_IsOn);
            }
        }

        // A tap: flips isOn when the toggle is active and interactable.
        internal bool Press()
        {
            if (!IsInteractable())
            {
                return false;
            }
            isOn = !isOn;
            return true;
        }
    }
}
