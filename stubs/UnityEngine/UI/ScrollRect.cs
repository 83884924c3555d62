// Stand-in for Unity's UnityEngine.UI.ScrollRect and Scrollbar: scroll settings and velocity (no dragging).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
    }

    public class ScrollRect : UIBehaviour
    {
        private bool m_Horizontal = true;
        private bool m_Vertical = true;
        private Scrollbar m_HorizontalScrollbar;
        private Scrollbar m_VerticalScrollbar;
        private Vector2 m_Velocity;

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public Scrollbar horizontalScrollbar
        {
            get { return m_HorizontalScrollbar; }
            set { m_HorizontalScrollbar = value; }
        }

        public Scrollbar verticalScrollbar
        {
            get { return m_VerticalScrollbar; }
            set { m_VerticalScrollbar = value; }
        }

        /// <summary>
        /// Only stored here; Unity's ScrollRect changes velocity itself while dragging and as
        /// inertia slows it.
        /// </summary>
        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }
    }
}
