// Stand-in for Unity's UnityEngine.Coroutine and its yield instructions (engine not available here).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// Resumes on the next frame, like yield null (no physics steps here).
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;
        internal int waitFrame;
        internal float waitUntil;

        /// Runs until the next yield; returns false once finished.
        internal void Step()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (System.Exception e) { Debug.LogException(e); break; }
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                wait = y;
                waitFrame = Time.frameCount;
                if (y is WaitForEndOfFrame && !(Engine.inFrame && !Engine.atEnd)) waitFrame++;
                if (y is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
            done = true;
            stack.Clear();
        }

        /// Whether the wait is over in this phase (endOfFrame: the end-of-frame pass).
        internal bool Ready(bool endOfFrame)
        {
            if (wait is WaitForEndOfFrame) return endOfFrame && Time.frameCount >= waitFrame;
            if (endOfFrame || Time.frameCount <= waitFrame) return false;
            if (wait is WaitForSeconds) return Time.time >= waitUntil - 1e-4f;
            if (wait is Coroutine) return ((Coroutine)wait).done;
            return true;
        }
    }
}
