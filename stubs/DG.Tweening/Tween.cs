// Stand-in for DOTween (DG.Tweening.Tween, Tweener, Sequence, DOTween): a tween moves its target value over the frames (driven by a hidden runner object), honours delay, ease, loops and update mode, and calls its callbacks; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
        OutBounce
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum AxisConstraint
    {
        None = 0,
        Y = 4
    }

    public static class DOTween
    {
        public static float timeScale = 1f;

        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    public abstract class Tween
    {
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        // DOTween's default ease.
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal bool started;
        internal bool completed;
        internal bool isSequenced;
        // Time since the tween was created (its delay included), advanced by the runner.
        internal float elapsed;
        private int _zeroLengthLoops;

        internal Tween()
        {
            TweenRunner.Add(this);
        }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        // Puts the tween at the given time; withCallbacks gates the callbacks inside a Sequence.
        internal void Goto(float time, bool withCallbacks)
        {
            if (!active || completed || time < delay) return;
            if (!started)
            {
                started = true;
                OnFirstStart();
                if (onStart != null) onStart();
            }

            float t = time - delay;
            bool finished = loops >= 0 && t >= duration * loops;
            int loop;
            float position;
            if (finished)
            {
                loop = Math.Max(loops - 1, 0);
                position = duration;
            }
            else if (duration <= 0f)
            {
                // A zero-length tween with infinite loops runs one loop per update.
                loop = _zeroLengthLoops++;
                position = 0f;
            }
            else
            {
                loop = (int)(t / duration);
                position = t - loop * duration;
            }

            Render(position, loop, withCallbacks);
            if (!active || !finished) return;
            completed = true;
            if (onComplete != null) onComplete();
        }

        protected abstract void OnFirstStart();

        protected abstract void Render(float position, int loop, bool withCallbacks);

        internal virtual void RestartLoop()
        {
            completed = false;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f)
                    {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f)
                    {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return -t * (t - 2f);
            }
        }
    }

    public sealed class Tweener : Tween
    {
        internal readonly UnityEngine.Object _target;
        // Reads the start value when the tween starts and returns the setter for an eased fraction.
        private readonly Func<Action<float>> _begin;
        private Action<float> _apply;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            _target = target;
            this.duration = duration;
            _begin = begin;
        }

        protected override void OnFirstStart()
        {
            if (_target != null) _apply = _begin();
        }

        protected override void Render(float position, int loop, bool withCallbacks)
        {
            // As DOTween's safe mode: a tween whose target was destroyed is killed silently.
            if (_target == null || _apply == null)
            {
                active = false;
                return;
            }
            float fraction = duration > 0f ? position / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) fraction = 1f - fraction;
            _apply(Evaluate(ease, fraction));
        }
    }

    public sealed class Sequence : Tween
    {
        private class Item
        {
            public float Start;
            public Tween Tween;
            public TweenCallback Callback;
        }

        private readonly List<Item> _items = new List<Item>();
        private int _currentLoop;
        private float _lastPosition = -1f;

        internal Sequence()
        {
        }

        internal void Add(Tween tween, TweenCallback callback)
        {
            _items.Add(new Item { Start = duration, Tween = tween, Callback = callback });
            if (tween != null)
            {
                tween.isSequenced = true;
                duration += tween.FullDuration;
            }
        }

        protected override void OnFirstStart()
        {
        }

        /// <summary>
        /// A Sequence with LoopType.Yoyo still replays its items forward on every loop here,
        /// because Render never reads the loop type, while DOTween plays a Yoyo Sequence's odd
        /// loops backwards.
        /// </summary>
        protected override void Render(float position, int loop, bool withCallbacks)
        {
            if (loop != _currentLoop)
            {
                // Finishes the loop that was running, then rewinds for the next one.
                RenderItems(duration, withCallbacks);
                foreach (var item in _items)
                {
                    if (item.Tween != null) item.Tween.RestartLoop();
                }
                _currentLoop = loop;
                _lastPosition = -1f;
            }
            RenderItems(position, withCallbacks);
        }

        private void RenderItems(float position, bool withCallbacks)
        {
            foreach (var item in _items)
            {
                if (!active) return;
                if (item.Callback != null)
                {
                    if (withCallbacks && item.Start > _lastPosition && item.Start <= position) item.Callback();
                }
                else if (position >= item.Start)
                {
                    item.Tween.Goto(position - item.Start, withCallbacks);
                }
            }
            _lastPosition = position;
        }

        internal override void RestartLoop()
        {
            base.RestartLoop();
            _currentLoop = 0;
            _lastPosition = -1f;
        }

        internal void KillItems()
        {
            foreach (var item in _items)
            {
                if (item.Tween != null) item.Tween.active = false;
            }
        }
    }

    // The hidden object that advances every running tween once a frame.
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner _instance;
        private static readonly List<Tween> Tweens = new List<Tween>();
        private float _lastUnscaledTime;

        internal static void Add(Tween tween)
        {
            if (_instance == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<TweenRunner>();
                _instance._lastUnscaledTime = Time.unscaledTime;
            }
            Tweens.Add(tween);
        }

        // Kills the running tweens of one target; returns how many.
        internal static int Kill(UnityEngine.Object target, bool complete)
        {
            int killed = 0;
            foreach (var tween in Tweens.ToArray())
            {
                var tweener = tween as Tweener;
                if (tweener == null || !tweener.active || !ReferenceEquals(tweener._target, target)) continue;
                tweener.Kill(complete);
                killed++;
            }
            return killed;
        }

        private void Update()
        {
            float unscaledDelta = Time.unscaledTime - _lastUnscaledTime;
            _lastUnscaledTime = Time.unscaledTime;
            foreach (var tween in Tweens.ToArray())
            {
                if (tween.active && !tween.completed && !tween.isSequenced)
                {
                    tween.elapsed += (tween.isIndependentUpdate ? unscaledDelta : Time.deltaTime) * DOTween.timeScale;
                    tween.Goto(tween.elapsed, true);
                }
                if (!tween.active || tween.completed || tween.isSequenced) Tweens.Remove(tween);
            }
        }
    }
}
