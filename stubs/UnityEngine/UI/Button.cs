// Stand-in for Unity's UnityEngine.UI.Button: a control whose onClick the host raises for a tap.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }

        // A tap, as Unity's Button.Press: raises onClick when the button is active and interactable.
        internal bool Press()
        {
            if (!IsInteractable())
            {
                return false;
            }
            m_OnClick.Invoke();
            return true;
        }
    }
}
