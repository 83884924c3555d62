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
    }

    // Made by the AssetBundle stand-in for a part whose description names it.
    internal class BoxCollider : Collider
    {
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
