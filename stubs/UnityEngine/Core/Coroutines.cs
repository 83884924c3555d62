// Stand-in for Unity's yield instructions: Coroutine, WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction, AsyncOperation, ResourceRequest.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // A running coroutine, scheduled by the Engine.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal object wait;          // what the routine last yielded
        internal float resumeAt;       // for WaitForSeconds, in Time.time
        internal int steppedFrame;     // the frame of its last step

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
        public WaitForEndOfFrame()
        {
        }
    }

    // A coroutine that yields one waits while keepWaiting is true (WWW derives from it).
    public abstract class CustomYieldInstruction
    {
        internal abstract bool keepWaiting { get; }
    }

    public class AsyncOperation : YieldInstruction
    {
        // Done once this frame has begun.
        internal int doneFrame;

        internal AsyncOperation(int doneFrame)
        {
            this.doneFrame = doneFrame;
        }

        public bool isDone
        {
            get { return Time.frameCount >= doneFrame; }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        private readonly Object m_Asset;

        internal ResourceRequest(Object asset) : base(Time.frameCount + 1)
        {
            m_Asset = asset;
        }

        public Object asset
        {
            get { return m_Asset; }
        }
    }
}
