// Stand-in for DOTween: tweens run in the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these five eases exist here; DOTween offers many more, such as OutQuad and the Back,
    /// Bounce and Elastic families.
    /// </summary>
    public enum Ease
    {
        Linear,
        InSine,
        OutQuart,
        OutExpo,
        InOutExpo
    }

    public abstract class Tween
    {
        /// <summary>
        /// A tween without SetEase runs linear here, while DOTween's default ease is OutQuad.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal TweenCallback onComplete;
    }

    public sealed class Tweener : Tween
    {
        private static readonly List<Tweener> Running = new List<Tweener>();

        private readonly UnityEngine.Object _target;
        private readonly float _duration;
        // Reads the start value when the tween starts and gives the setter for an eased fraction (1 sets the exact end value).
        private readonly Func<Action<float>> _begin;
        private Action<float> _apply;
        private float _startTime;

        static Tweener()
        {
            Engine.Ticked += TickAll;
        }

        private Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            _target = target;
            _duration = duration;
            _begin = begin;
            Running.Add(this);
        }

        internal static Tweener To<T>(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            return new Tweener(target, duration, () =>
            {
                T startValue = getter();
                return fraction => setter(fraction >= 1f ? endValue : lerp(startValue, endValue, fraction));
            });
        }

        private static void TickAll()
        {
            foreach (Tweener tweener in Running.ToArray())
            {
                // A tween dies with its target, as in DOTween's safe mode.
                if (tweener._target == null)
                {
                    Running.Remove(tweener);
                    continue;
                }
                if (tweener._apply == null)
                {
                    tweener._apply = tweener._begin();
                    tweener._startTime = Time.time;
                }
                // Progress follows the frame's wall-clock time here, so unlike DOTween's default
                // scaled-time update it never slows or pauses with a time scale.
                float elapsed = Time.time - tweener._startTime;
                if (elapsed < tweener._duration)
                {
                    tweener._apply(Evaluate(tweener.ease, elapsed / tweener._duration));
                    continue;
                }
                tweener._apply(1f);
                Running.Remove(tweener);
                try
                {
                    tweener.onComplete?.Invoke();
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutQuart:
                    return 1f - (float)Math.Pow(1 - t, 4);
                case Ease.OutExpo:
                    return 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
                default:
                    return t;
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.To(target, () => target.position, value => target.position = value, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.To(target, () => target.localPosition, value => target.localPosition = value, endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Tweener.To(target, () => target.alpha, value => target.alpha = value, endValue, duration, Mathf.Lerp);
        }

        public static Tweener DOShadowStrength(this Light target, float endValue, float duration)
        {
            return Tweener.To(target, () => target.shadowStrength, value => target.shadowStrength = value, endValue, duration, Mathf.Lerp);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
