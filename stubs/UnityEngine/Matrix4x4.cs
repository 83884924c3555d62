// Stand-in for Unity's UnityEngine.Matrix4x4: the value of Transform.localToWorldMatrix (transforms have no rotation here: a scale, then a translation).
namespace UnityEngine
{
    public struct Matrix4x4
    {
        internal readonly Vector3 scale;
        internal readonly Vector3 translation;

        internal Matrix4x4(Vector3 translation, Vector3 scale)
        {
            this.translation = translation;
            this.scale = scale;
        }
    }
}
