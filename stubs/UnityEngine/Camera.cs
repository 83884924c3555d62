// Stand-in for Unity's UnityEngine.Camera and Ray: an orthographic camera looking along +z, mapping the whole Screen.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        internal Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        internal Vector3 origin { get { return m_Origin; } }
        internal Vector3 direction { get { return m_Direction; } }

        internal Vector3 GetPoint(float distance)
        {
            return m_Origin + m_Direction * distance;
        }
    }

    /// <summary>
    /// Always projected orthographically with no rotation: the view reaches orthographicSize world units
    /// from its centre to its top, is as wide as the Screen's proportions make it, is centred on the
    /// camera's world position and looks along +z.
    /// </summary>
    public class Camera : Behaviour
    {
        // Where ScreenPointToRay starts in front of the camera (Unity's default near plane).
        private const float NearClipPlane = 0.3f;

        private float m_OrthographicSize = 5f;

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        private float HalfHeight { get { return m_OrthographicSize; } }
        private float HalfWidth { get { return m_OrthographicSize * (Screen.height > 0 ? (float)Screen.width / Screen.height : 1f); } }

        /// <summary>position.z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float w = Math.Max(1, Screen.width), h = Math.Max(1, Screen.height);
            return new Vector3(
                eye.x + (position.x / w * 2f - 1f) * HalfWidth,
                eye.y + (position.y / h * 2f - 1f) * HalfHeight,
                eye.z + position.z);
        }

        /// <summary>The answer's z is the distance in front of the camera.</summary>
        internal Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float hw = HalfWidth, hh = HalfHeight;
            return new Vector3(
                ((position.x - eye.x) / (hw == 0f ? 1f : hw) + 1f) * 0.5f * Screen.width,
                ((position.y - eye.y) / (hh == 0f ? 1f : hh) + 1f) * 0.5f * Screen.height,
                position.z - eye.z);
        }

        /// <summary>A ray from the near plane at that screen point, along +z.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, NearClipPlane)), Vector3.forward);
        }
    }
}
