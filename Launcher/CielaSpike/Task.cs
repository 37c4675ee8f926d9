/*
 * Hands a coroutine back and forth between the frame loop and a background thread. The frame loop
 * drives MoveNext, which steps the routine and passes on its yields until it yields JumpBack. It
 * then starts a thread running RunInBackground and answers true each frame while inBackground
 * holds. The thread steps the routine until JumpToUnity, then clears inBackground so the next
 * MoveNext resumes on the frame loop. The two sides share routine and the volatile flags
 * inBackground and finished.
 */
using System;
using System.Collections;
using System.Threading;
using UnityEngine;

namespace CielaSpike
{
    /// <summary>
    /// A coroutine that moves onto a background thread at "yield return Ninja.JumpBack" and back
    /// onto the frame loop at "yield return Ninja.JumpToUnity".
    /// </summary>
    public class Task : IEnumerator
    {
        private readonly IEnumerator routine;
        private volatile bool inBackground;
        private volatile bool finished;
        private object current;

        public Task(IEnumerator routine)
        {
            this.routine = routine;
        }

        public object Current
        {
            get { return current; }
        }

        /// <summary>
        /// Driven by the frame loop: waits a frame at a time while the routine runs in the background.
        /// </summary>
        public bool MoveNext()
        {
            // Cleared first so that a frame spent waiting on the thread yields null, a single
            // frame's wait.
            current = null;
            if (inBackground)
                return true;
            while (!finished && routine.MoveNext())
            {
                if (routine.Current == Ninja.JumpToUnity)
                    continue;
                if (routine.Current == Ninja.JumpBack)
                {
                    // Set before the thread starts, so the next MoveNext cannot step the routine
                    // alongside the thread.
                    inBackground = true;
                    new Thread(RunInBackground) { IsBackground = true }.Start();
                    return true;
                }
                current = routine.Current;
                return true;
            }
            finished = true;
            return false;
        }

        public void Reset()
        {
            throw new NotSupportedException();
        }

        private void RunInBackground()
        {
            try
            {
                while (routine.MoveNext())
                {
                    if (routine.Current == Ninja.JumpToUnity)
                    {
                        inBackground = false;
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
            // Set before inBackground is cleared, so the next MoveNext sees the routine as over
            // rather than stepping it again.
            finished = true;
            inBackground = false;
        }
    }

    public static class TaskExtensions
    {
        public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine, out Task task)
        {
            task = new Task(routine);
            return behaviour.StartCoroutine(task);
        }
    }
}
