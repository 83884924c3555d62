// Stand-in for Unity's UnityEngine.UI.CanvasScaler: the canvas's reference resolution and match setting.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        /// <summary>
        /// Nothing here reads these values; Unity uses them to scale the canvas.
        /// </summary>
        private float m_MatchWidthOrHeight;
        private Vector2 m_ReferenceResolution = new Vector2(800, 600);

        public float matchWidthOrHeight
        {
            get { return m_MatchWidthOrHeight; }
            set { m_MatchWidthOrHeight = value; }
        }

        public Vector2 referenceResolution
        {
            get { return m_ReferenceResolution; }
            set { m_ReferenceResolution = value; }
        }
    }
}
