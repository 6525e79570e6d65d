// Stand-in for the Unity engine: Coroutine, a running iterator resumed by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Advance runs nested iterators to the next waiting yield, and the host polls Ready each frame
    /// to resume it.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        int waitFrame;
        bool waitInEndOfFrame;
        double waitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }

        // Runs to the next yield that has to wait; a yielded IEnumerator runs nested at once.
        internal void Advance()
        {
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Host.Report(e);
                    break;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator)
                {
                    stack.Push((IEnumerator)top.Current);
                    continue;
                }
                wait = top.Current;
                waitFrame = Time.frameCount;
                waitInEndOfFrame = Host.inEndOfFrame;
                if (wait is WaitForSeconds) waitUntil = Time.timeValue + ((WaitForSeconds)wait).seconds;
                return;
            }
            done = true;
        }

        // Whether the yield has been met; everything but WaitForEndOfFrame waits for a later frame.
        internal bool Ready(bool endOfFrame)
        {
            if (wait is WaitForEndOfFrame) return endOfFrame && (Time.frameCount > waitFrame || !waitInEndOfFrame);
            if (endOfFrame || Time.frameCount <= waitFrame) return false;
            if (wait is WaitForSeconds) return Time.timeValue >= waitUntil - 1e-6;
            // With no fixed-step loop, this resumes on a later frame with nonzero deltaTime,
            // whereas Unity resumes after the physics step.
            if (wait is WaitForFixedUpdate) return Time.deltaTime > 0f;
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            if (wait is WWW) return ((WWW)wait).isDone;
            if (wait is Coroutine) return ((Coroutine)wait).done;
            return true;
        }
    }
}
