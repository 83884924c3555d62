// Stand-in for Unity's UnityEngine.AudioClip: a named sound asset with no samples (nothing is played).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }

        internal AudioClip(string name)
        {
            this.name = name;
        }
    }
}
