// Stand-in for DOTween's extension methods (DG.Tweening.TweenSettingsExtensions, TweenExtensions, ShortcutExtensions, ShortcutExtensions46): settings, control and the shortcuts that tween Unity values.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// On a Sequence the ease is stored but never used here, because Sequence.Render passes
        /// positions through unchanged, while DOTween eases a whole Sequence's timeline.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>
        /// This is applied even after the tween has started, which changes its full duration
        /// mid-run; DOTween ignores SetLoops on a tween that has already started.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>
        /// The same holds here: DOTween ignores a delay set after the tween has started, while this
        /// stub shifts the running tween's timeline.
        /// </summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>
        /// The tween is added with no checks; DOTween ignores an Append to a Sequence that has
        /// already started, and of a tween that is killed or already in a Sequence.
        /// </summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(t, null);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.Add(null, callback);
            return s;
        }
    }

    public static class TweenExtensions
    {
        // Jumps to the end (not for infinite loops); OnComplete fires, withCallbacks gates a Sequence's own callbacks.
        public static void Complete(this Tween t, bool withCallbacks)
        {
            if (t == null || !t.active || t.completed || t.isSequenced || t.loops < 0) return;
            t.elapsed = t.FullDuration;
            t.Goto(t.elapsed, withCallbacks);
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) t.Complete(true);
            t.active = false;
            var sequence = t as Sequence;
            if (sequence != null) sequence.KillItems();
        }
    }

    public static class ShortcutExtensions
    {
        internal static float Lerp(float from, float to, float t)
        {
            return from + (to - from) * t;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenRunner.Kill(target, complete);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.volume;
                return t => target.volume = Lerp(from, endValue, t);
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = new Vector3(Lerp(from.x, endValue.x, t), Lerp(from.y, endValue.y, t), Lerp(from.z, endValue.z, t));
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.position.x;
                return t =>
                {
                    Vector3 p = target.position;
                    target.position = new Vector3(Lerp(from, endValue, t), p.y, p.z);
                };
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.position.y;
                return t =>
                {
                    Vector3 p = target.position;
                    target.position = new Vector3(p.x, Lerp(from, endValue, t), p.z);
                };
            });
        }

        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            return new Tweener(target, duration, () =>
            {
                Quaternion from = target.rotation;
                Vector3 direction = towards - target.position;
                if (axisConstraint == AxisConstraint.Y) direction.y = 0f;
                Quaternion to = Quaternion.LookRotation(direction, up ?? Vector3.up);
                return t => target.rotation = Quaternion.Slerp(from, to, t);
            });
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector2 from = target.anchoredPosition;
                return t => target.anchoredPosition = new Vector2(ShortcutExtensions.Lerp(from.x, endValue.x, t), ShortcutExtensions.Lerp(from.y, endValue.y, t));
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.anchoredPosition.x;
                return t => target.anchoredPosition = new Vector2(ShortcutExtensions.Lerp(from, endValue, t), target.anchoredPosition.y);
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.anchoredPosition.y;
                return t => target.anchoredPosition = new Vector2(target.anchoredPosition.x, ShortcutExtensions.Lerp(from, endValue, t));
            });
        }

        public static Tweener DOPreferredSize(this LayoutElement target, Vector2 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float fromWidth = target.preferredWidth;
                float fromHeight = target.preferredHeight;
                return t =>
                {
                    target.preferredWidth = ShortcutExtensions.Lerp(fromWidth, endValue.x, t);
                    target.preferredHeight = ShortcutExtensions.Lerp(fromHeight, endValue.y, t);
                };
            });
        }
    }
}
