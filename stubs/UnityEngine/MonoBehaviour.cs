// Stand-in for UnityEngine.MonoBehaviour, Coroutine, YieldInstruction and WaitForSeconds (Unity
// engine): scripts whose messages (Awake, Start, Update...) EngineHost sends by name, and
// coroutines stepped once a frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal IEnumerator routine;
        internal float resumeAt;
        internal Coroutine waitFor;
        internal int startFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
            startFrame = Time.frameCount;
        }

        // Runs the routine up to its next yield; false once it has ended.
        internal bool Step()
        {
            if (Time.time < resumeAt || ((object)waitFor != null && !waitFor.done)) return true;
            waitFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    stack.Push((IEnumerator)current);
                    continue;
                }
                if (current is WaitForSeconds)
                {
                    resumeAt = Time.time + ((WaitForSeconds)current).seconds;
                }
                else if (current is Coroutine && !((Coroutine)current).done)
                {
                    waitFor = (Coroutine)current;
                }
                else if (current is Coroutine)
                {
                    continue;
                }
                return true;
            }
            done = true;
            return false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal bool awoken;

        public bool useGUILayout { get; set; } = true;

        // Runs the routine at once up to its first yield, then once a frame until it ends.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            EngineHost.coroutines.Add(coroutine);
            EngineHost.StepCoroutine(coroutine);
            return coroutine;
        }

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneFor(owner);
            copy.started = false;
            copy.awoken = false;
            return copy;
        }
    }
}
