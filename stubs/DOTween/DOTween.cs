// Stand-in for the DOTween tween library (DG.Tweening): tweens really interpolate on game time with
// their ease, driven each frame by a hidden engine object that DOTween.Init creates.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad = 6,
        OutQuint = 15,
        OutBack = 27
    }

    public class Tween
    {
        internal Transform Target;
        internal float Duration;
        internal float Delay;
        internal float Elapsed;
        internal int CreatedFrame;
        internal bool Started;
        internal Ease EaseType = Ease.OutQuad;
        internal Action Begin;
        internal Action<float> Apply;
        internal TweenCallback StartCallback;
        internal TweenCallback CompleteCallback;

        /// <summary>Advances the tween; true when it has finished.</summary>
        internal bool Advance(float deltaTime)
        {
            if (!Started)
            {
                Delay -= deltaTime;
                if (Delay > 0) return false;
                Started = true;
                Begin();
                if (StartCallback != null) StartCallback();
                deltaTime = -Delay;
            }
            Elapsed += deltaTime;
            float t = Duration <= 0 ? 1 : Mathf.Clamp01(Elapsed / Duration);
            Apply(Evaluate(t));
            if (t < 1) return false;
            if (CompleteCallback != null) CompleteCallback();
            return true;
        }

        float Evaluate(float t)
        {
            switch (EaseType)
            {
                case Ease.OutQuint: return 1 - (float)Math.Pow(1 - t, 5);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    return 1 + (s + 1) * (float)Math.Pow(t - 1, 3) + s * (float)Math.Pow(t - 1, 2);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.StartCallback = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.CompleteCallback = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.Delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.EaseType = ease; return t; }
    }

    public static class DOTween
    {
        static readonly List<Tween> _tweens = new List<Tween>();
        static GameObject _runner;

        /// <summary>Creates the hidden object whose Update drives every tween.</summary>
        public static void Init()
        {
            _tweens.Clear();
            _runner = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(_runner);
            _runner.AddComponent<TweenRunner>();
        }

        internal static Tweener Add(Transform target, float duration, Func<Action<float>> begin)
        {
            var tween = new Tweener { Target = target, Duration = duration, CreatedFrame = Engine.FrameCount };
            tween.Begin = () => tween.Apply = begin();
            _tweens.Add(tween);
            return tween;
        }

        internal static void Update()
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (tween.CreatedFrame >= Engine.FrameCount) continue;
                if (!tween.Target)
                {
                    _tweens.Remove(tween);
                    continue;
                }
                bool done = false;
                Engine.Guard(() => done = tween.Advance(Time.deltaTime));
                if (done) _tweens.Remove(tween);
            }
        }
    }

    public class TweenRunner : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                var from = target.position;
                return t => target.position = Vector3.LerpUnclamped(from, endValue, t);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                var from = target.localScale;
                return t => target.localScale = Vector3.LerpUnclamped(from, new Vector3(endValue, endValue, endValue), t);
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return DORotateQuaternion(target, Quaternion.Euler(endValue), duration);
        }

        /// <summary>
        /// This tweens localRotation, while DOTween's DORotateQuaternion tweens the world rotation,
        /// so the two differ for a child of a rotated parent.
        /// </summary>
        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                var from = target.localRotation;
                return t => target.localRotation = Quaternion.LerpUnclamped(from, endValue, t);
            });
        }
    }
}
