// Stand-in for the DOTween plug-in (DG.Tweening): the tweens that the game's scripts start on a
// Transform, advanced by the engine's frames. A tween takes its start value when its delay is over.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>OutQuad is the ease a tween has when none is set.</summary>
    public enum Ease { OutQuad, Linear, InBounce, OutBack }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, LocalAxisAdd, WorldAxisAdd }
    public delegate void TweenCallback();

    public class Tween
    {
        internal Transform target;
        internal float duration, delay, elapsed;
        internal int loops = 1, done;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool paused, begun;
        internal TweenCallback onStep;
        internal Action begin;
        internal Action<float> apply;

        public Tween SetEase(Ease e) { ease = e; return this; }
        public Tween SetDelay(float seconds) { delay = seconds; return this; }
        /// <summary>-1 loops for ever.</summary>
        public Tween SetLoops(int count, LoopType type = LoopType.Restart) { loops = count; loopType = type; return this; }
        public Tween OnStepComplete(TweenCallback callback) { onStep = callback; return this; }

        // Advances the tween; false once it is over.
        internal bool Step(float dt)
        {
            if (target.gameObject.destroyed) return false;
            if (paused) return true;
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 1e-5f) return true;
                dt = -delay;
                delay = 0;
            }
            if (!begun)
            {
                begun = true;
                begin();
            }
            elapsed += dt;
            while (elapsed >= duration - 1e-4f)
            {
                elapsed -= duration;
                Show(1);
                done++;
                onStep?.Invoke();
                if (loops != -1 && done >= loops) return false;
            }
            Show(elapsed / duration);
            return true;
        }

        // A Yoyo loop runs every other pass backwards.
        void Show(float t) => apply(Eased(loopType == LoopType.Yoyo && done % 2 == 1 ? 1 - t : t));

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBounce: return 1 - Bounce(1 - t);
                case Ease.OutBack: return 1 + 2.70158f * (t - 1) * (t - 1) * (t - 1) + 1.70158f * (t - 1) * (t - 1);
                default: return t * (2 - t);
            }
        }

        static float Bounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
            if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
            return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tween Add(Transform target, float duration, Action begin, Action<float> apply)
        {
            var t = new Tween { target = target, duration = duration, begin = begin, apply = apply };
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToList())
                if (!t.Step(dt)) tweens.Remove(t);
        }

        internal static int Pause(Transform target)
        {
            var mine = tweens.Where(t => t.target == target).ToList();
            mine.ForEach(t => t.paused = true);
            return mine.Count;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform t, Vector3 to, float duration)
        {
            var from = new Vector3();
            return DOTween.Add(t, duration, () => from = t.position, k => t.position = from + (to - from) * k);
        }

        public static Tween DOScale(this Transform t, Vector3 to, float duration)
        {
            var from = new Vector3();
            return DOTween.Add(t, duration, () => from = t.localScale, k => t.localScale = from + (to - from) * k);
        }

        /// <summary>To the angle z, or by it with an Add mode.</summary>
        public static Tween DORotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast)
            => Turn(t, to.z, duration, mode, () => t.turn, v => t.turn = v);

        public static Tween DOLocalRotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast)
            => Turn(t, to.z, duration, mode, () => t.localTurn, v => t.localTurn = v);

        /// <summary>
        /// Only the z part of the target is used here, unlike DOTween, which turns about all three
        /// axes.
        /// </summary>
        static Tween Turn(Transform t, float z, float duration, RotateMode mode, Func<float> get, Action<float> set)
        {
            float from = 0, end = 0;
            return DOTween.Add(t, duration, () => { from = get(); end = mode == RotateMode.Fast ? z : from + z; },
                k => set(from + (end - from) * k));
        }

        /// <summary>Swings about z, fading when fadeOut is set, and ends where it began.</summary>
        public static Tween DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            // The randomness argument is ignored and only z swings, along a plain sine; DOTween's
            // shake picks random directions on each axis of strength.
            float from = 0;
            return DOTween.Add(t, duration, () => from = t.localTurn,
                k => t.localTurn = k >= 1 ? from : from + strength.z * (fadeOut ? 1 - k : 1) * (float)Math.Sin(k * vibrato * Math.PI))
                .SetEase(Ease.Linear);
        }

        /// <summary>Arcs to its end in numJumps jumps of jumpPower; OnStepComplete comes when it lands.</summary>
        public static Tween DOJump(this Transform t, Vector3 to, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            // The snapping argument is ignored here; in DOTween it rounds the positions to whole
            // numbers.
            var from = new Vector3();
            return DOTween.Add(t, duration, () => from = t.position,
                k => t.position = from + (to - from) * k + new Vector3(0, jumpPower * (float)Math.Abs(Math.Sin(k * numJumps * Math.PI)))).SetEase(Ease.Linear);
        }

        /// <summary>Pauses every tween of this target.</summary>
        public static int DOPause(this Transform t) => DOTween.Pause(t);
    }
}
