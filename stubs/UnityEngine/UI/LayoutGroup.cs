// Stand-in for Unity's UnityEngine.UI.LayoutGroup and HorizontalLayoutGroup: padding and a plain left-to-right layout.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        private RectOffset m_Padding = new RectOffset();

        public RectOffset padding
        {
            get { return m_Padding; }
        }
    }

    public class HorizontalLayoutGroup : LayoutGroup
    {
        // Unity's spacing between children (inspector value; the game never sets it).
        internal float spacing;

        // Places the active children side by side from padding.left, each by its width
        // (centre pivots assumed, x measured from the group's left edge).
        public void SetLayoutHorizontal()
        {
            RectTransform group = transform as RectTransform;
            float left = group != null ? -group.sizeDelta.x / 2f : 0f;
            float x = padding.left;
            for (int i = 0; i < transform.childCount; i++)
            {
                RectTransform child = transform.GetChild(i) as RectTransform;
                if (child == null || !child.gameObject.activeSelf)
                {
                    continue;
                }
                float width = child.sizeDelta.x;
                Vector3 pos = child.localPosition;
                child.localPosition = new Vector3(left + x + width / 2f, pos.y, pos.z);
                x += width + spacing;
            }
        }
    }
}
