// Stand-in for the Unity engine (this machine has no Unity): coroutines and the yields the
// launcher uses (null, WaitForSeconds, WaitUntil, WaitWhile, WaitForEndOfFrame, nested IEnumerator).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool stopped, done, atEndOfFrame;
        float resumeAt;
        CustomYieldInstruction waitingOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        /// <summary>Whether the coroutine may go on now: endOfFrame tells which part of the frame it is.</summary>
        internal bool Ready(bool endOfFrame)
        {
            if (stopped || done || owner == null)
                return false;
            if (atEndOfFrame != endOfFrame)
                return false;
            if (Time.time < resumeAt)
                return false;
            try
            {
                return waitingOn == null || !waitingOn.keepWaiting;
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
                done = true;
                owner.coroutines.Remove(this);
                return false;
            }
        }

        /// <summary>Runs the coroutine to its next yield; an exception is logged and ends it.</summary>
        internal void Step()
        {
            atEndOfFrame = false;
            resumeAt = 0;
            waitingOn = null;
            try
            {
                while (!stopped && stack.Count > 0)
                {
                    IEnumerator top = stack.Peek();
                    if (!top.MoveNext())
                    {
                        stack.Pop();
                        continue;
                    }
                    object y = top.Current;
                    if (y is WaitForSeconds w)
                        resumeAt = Time.time + w.seconds;
                    else if (y is WaitForEndOfFrame)
                        atEndOfFrame = true;
                    else if (y is CustomYieldInstruction c)
                        waitingOn = c;
                    else if (y is IEnumerator nested)
                    {
                        stack.Push(nested);
                        continue;
                    }
                    // Any other yielded value, a Coroutine included, resumes on the next frame,
                    // whereas Unity waits for a yielded Coroutine to finish before going on.
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
            done = true;
            owner.coroutines.Remove(this);
        }
    }
}
