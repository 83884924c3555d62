// Stand-in for Unity's UnityEngine.Collider, BoxCollider, MeshCollider, Collider2D, BoxCollider2D and Rigidbody2D: flat rectangles for Physics.RaycastAll (no 2D simulation).
namespace UnityEngine
{
    /// <summary>
    /// For raycasts a collider is a rectangle facing the camera, centred on its object's world position
    /// and as large as its object's world scale (x, y): a unit quad, the way the game's parts are built.
    /// </summary>
    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        // Centre and size of the rectangle in the object's local units.
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }
    }

    public class BoxCollider : Collider
    {
        private Vector3 m_Size = Vector3.one;

        public Vector3 center { get; set; }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return m_Size; } }
    }

    public class MeshCollider : Collider
    {
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        private Vector2 m_Size = Vector2.one;

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
    }
}
