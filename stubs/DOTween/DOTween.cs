// Stand-in for the DOTween tween library: DOMove and DORotate on a Transform, advanced each frame
// of the stand-in engine by a runner object, with ease, loops, pause and onComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InCirc }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360 }

    public delegate void TweenCallback();

    public class Tween
    {
        public TweenCallback onComplete;
        internal Transform target;
        internal Action<float> apply;
        internal float duration, elapsed;
        internal int loops = 1, loop;
        internal LoopType loopType;
        /// <summary>
        /// Tweens here start with Linear easing, whereas DOTween's default ease is OutQuad.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal bool playing = true;

        /// <summary>Time scale independence: the stand-in has no time scale, so nothing changes.</summary>
        public Tween SetUpdate(bool isIndependentUpdate) { return this; }
        public Tween SetEase(Ease ease) { this.ease = ease; return this; }

        /// <summary>-1 loops for ever.</summary>
        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public void Pause() { playing = false; }
        public void Play() { playing = true; }

        float Eased(float t)
        {
            return ease == Ease.InCirc ? 1 - Mathf.Sqrt(1 - t * t) : t;
        }

        /// <summary>Moves on by one frame; false once the tween has ended.</summary>
        internal bool Advance()
        {
            if (target == null) return false;
            if (!playing) return true;
            elapsed += Time.deltaTime;
            bool ended = false;
            while (elapsed >= duration && !ended)
            {
                loop++;
                if (loops >= 0 && loop >= Math.Max(loops, 1)) ended = true;
                else elapsed -= duration;
            }
            float t = ended ? 1 : Mathf.Clamp01(elapsed / duration);
            if (loopType == LoopType.Yoyo && loop % 2 == 1 && !ended) t = 1 - t;
            if (ended && loopType == LoopType.Yoyo && loops % 2 == 0) t = 0;
            apply(Eased(t));
            if (ended && onComplete != null) onComplete();
            return !ended;
        }
    }

    public class Tweener : Tween { }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return TweenRunner.Add(new Tweener { target = target, duration = duration, apply = t => target.position = Vector3.Lerp(start, endValue, t) });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = target.eulerAngles;
            // The mode argument is ignored and the Euler angles are lerped as given, so a turn
            // from 350 to 10 degrees sweeps back through 340 degrees, whereas DOTween's Fast mode
            // takes the 20-degree short way.
            return TweenRunner.Add(new Tweener { target = target, duration = duration, apply = t => target.eulerAngles = Vector3.Lerp(start, endValue, t) });
        }
    }

    /// <summary>The object that advances every tween once a frame, kept across scene loads.</summary>
    public class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(Tweener tween)
        {
            if (runner == null)
            {
                tweens.Clear();
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
                DontDestroyOnLoad(runner.gameObject);
            }
            tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.Advance()) tweens.Remove(tween);
            }
        }
    }
}
