// Stand-in for Unity's UnityEngine.Physics and RaycastHit: rays against the colliders' flat rectangles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal float m_Distance;
        internal Vector2 m_UV;

        public Collider collider { get { return m_Collider; } }
        public float distance { get { return m_Distance; } }

        /// <summary>Where the ray met the rectangle, (0, 0) at its lower left and (1, 1) at its upper right.</summary>
        public Vector2 textureCoord { get { return m_UV; } }
    }

    public static class Physics
    {
        /// <summary>Every enabled collider on an active object that the ray meets, in no set order (as Unity).</summary>
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
            {
                Collider c = o as Collider;
                RaycastHit hit;
                if (c != null && Hit(ray, c, out hit))
                {
                    hits.Add(hit);
                }
            }
            return hits.ToArray();
        }

        private static bool Hit(Ray ray, Collider c, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            if (!c.enabled || c.gameObject == null || !c.gameObject.activeInHierarchy)
            {
                return false;
            }
            Vector3 dir = ray.direction;
            if (Math.Abs(dir.z) < 1e-6f)
            {
                return false;
            }
            Vector3 scale = c.transform.lossyScale;
            Vector3 centre = c.transform.position;
            Vector3 size = scale;
            float t = (centre.z - ray.origin.z) / dir.z;
            if (t < 0f)
            {
                return false;
            }
            Vector3 p = ray.GetPoint(t);
            float dx = p.x - centre.x, dy = p.y - centre.y;
            if (size.x == 0f || size.y == 0f || Math.Abs(dx) > Math.Abs(size.x) / 2f || Math.Abs(dy) > Math.Abs(size.y) / 2f)
            {
                return false;
            }
            hit.m_Collider = c;
            hit.m_Distance = t;
            // A negative scale mirrors the texture, as on a flipped quad.
            hit.m_UV = new Vector2(0.5f + dx / size.x, 0.5f + dy / size.y);
            return true;
        }
    }
}
