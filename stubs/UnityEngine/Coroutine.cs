// Stand-in for the Unity engine (UnityEngine.Coroutine and the yield instructions): what a coroutine waits for, resumed by the stand-in's frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        enum Wait { NextFrame, Seconds, EndOfFrame, FixedUpdate, Child, Custom, Async }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        Wait wait;
        double resumeAt;
        int steppedFrame;
        Coroutine child;
        Coroutine nested; // the IEnumerator it yielded, run as a child and stopped with it, as Unity does
        CustomYieldInstruction custom;
        AsyncOperation async;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Stop() { done = true; if (nested != null) nested.Stop(); }

        internal void Step()
        {
            if (done) return;
            steppedFrame = Time.frameCount;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e)
            {
                done = true;
                Debug.LogException(e);
                return;
            }
            if (!more)
            {
                done = true;
                Engine.ResumeWaitersOf(this);
                return;
            }
            object y = routine.Current;
            wait = Wait.NextFrame;
            if (y is WaitForSeconds)
            {
                wait = Wait.Seconds;
                resumeAt = Time.timeExact + ((WaitForSeconds)y).seconds;
            }
            else if (y is WaitForEndOfFrame) wait = Wait.EndOfFrame;
            else if (y is WaitForFixedUpdate) wait = Wait.FixedUpdate;
            else if (y is Coroutine)
            {
                wait = Wait.Child;
                child = (Coroutine)y;
            }
            else if (y is CustomYieldInstruction)
            {
                wait = Wait.Custom;
                custom = (CustomYieldInstruction)y;
            }
            else if (y is IEnumerator)
            {
                child = nested = owner.StartCoroutine((IEnumerator)y);
                wait = child == null ? Wait.NextFrame : Wait.Child;
            }
            else if (y is AsyncOperation)
            {
                wait = Wait.Async;
                async = (AsyncOperation)y;
            }
        }

        // phase: 0 = fixed update, 1 = after Update, 2 = end of frame
        internal bool WaitsFor(Coroutine c) { return !done && wait == Wait.Child && child == c; }

        internal void Resume(int phase)
        {
            if (done) return;
            bool newFrame = steppedFrame < Time.frameCount;
            bool go;
            switch (wait)
            {
                case Wait.FixedUpdate: go = phase == 0 && newFrame; break;
                case Wait.EndOfFrame: go = phase == 2; break;
                case Wait.NextFrame: go = phase == 1 && newFrame; break;
                case Wait.Seconds: go = phase == 1 && newFrame && Time.timeExact + 1e-6 >= resumeAt; break;
                case Wait.Child: go = phase == 1 && child.done; break;
                case Wait.Custom: go = phase == 1 && newFrame && !custom.keepWaiting; break;
                default: go = phase == 1 && async.isDone; break;
            }
            if (go) Step();
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double until;

        public WaitForSecondsRealtime(float time) { until = Time.realtimeExact + time; }

        public override bool keepWaiting { get { return Time.realtimeExact + 1e-6 < until; } }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting { get { return !predicate(); } }
    }

    /// <summary>
    /// Only isDone exists here; Unity's AsyncOperation also has progress, priority,
    /// allowSceneActivation and a completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
