// Stand-in for DOTween (DG.Tweening): timed tweens of transforms and material colours, advanced by the
// engine stand-in each frame with scaled deltaTime; SetDelay, From, SetEase, SetLoops, OnComplete, DOKill.
// A tween dies with its destroyed target; shakes end where they began.
using System;
using System.Collections.Generic;
using UnityEngine;
using V4 = System.Numerics.Vector4;

namespace DG.Tweening
{
    /// <summary>
    /// Each frame, DOTween.Update steps a copy of the tween list and drops the finished tweens,
    /// while each Tween reads its start value through get on its first step after any delay and
    /// writes blended values through set.
    /// </summary>
    public delegate void TweenCallback();
    public enum Ease { Linear, InSine, OutSine, OutQuad, OutQuart, InBack, OutBack }
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal Func<V4> get;
        internal Action<V4> set;
        internal V4 from, to, shake;
        float duration, delay, elapsed;
        bool started, fromSet;
        Ease ease = Ease.OutQuad;
        int loops = 1;
        LoopType loopType;
        TweenCallback onComplete;

        internal Tween(float duration) { this.duration = duration; DOTween.tweens.Add(this); }

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween SetDelay(float delay) { this.delay = delay; return this; }
        public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        /// <summary>Jumps to the given end value at once and tweens back to the current one.</summary>
        public Tween From()
        {
            V4 now = get();
            set(to);
            from = to;
            to = now;
            fromSet = true;
            return this;
        }

        /// <summary>Advances the tween; true once it has completed or its target is gone.</summary>
        internal bool Update(float dt)
        {
            if (target == null) return true;
            if (delay > 0) { delay -= dt; if (delay > 0) return false; dt = -delay; delay = 0; }
            if (!started)
            {
                started = true;
                if (!fromSet) from = get();
                if (shake != V4.Zero) to = from;
            }
            elapsed += dt;
            int cycle = duration > 0 ? (int)(elapsed / duration) : loops;
            if (loops >= 0 && cycle >= loops)
            {
                set(loopType == LoopType.Yoyo && loops % 2 == 0 ? from : to);
                onComplete?.Invoke();
                return true;
            }
            float p = elapsed / duration - cycle;
            if (loopType == LoopType.Yoyo && cycle % 2 == 1) p = 1 - p;
            var jolt = new V4(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0);
            set(V4.Lerp(from, to, Eased(p)) + jolt * shake * (1 - p));
            return false;
        }

        float Eased(float t)
        {
            const float c1 = 1.70158f, c3 = c1 + 1;
            switch (ease)
            {
                case Ease.InSine: return 1 - MathF.Cos(t * MathF.PI / 2);
                case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2);
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.OutQuart: return 1 - MathF.Pow(1 - t, 4);
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: return 1 + c3 * MathF.Pow(t - 1, 3) + c1 * MathF.Pow(t - 1, 2);
                default: return t;
            }
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();

        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                bool done;
                try { done = t.Update(dt); }
                catch (Exception e) { done = true; UnityEngine.Debug.Log(e.ToString()); }
                if (done) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        static V4 V(Vector3 v) => new V4(v.x, v.y, v.z, 0);
        static Vector3 P(V4 v) => new Vector3(v.X, v.Y, v.Z);
        static V4 C(Color c) => new V4(c.r, c.g, c.b, c.a);

        static Tween To(UnityEngine.Object target, Func<V4> get, Action<V4> set, V4 to, float duration) =>
            new Tween(duration) { target = target, get = get, set = set, to = to };

        public static Tween DOMove(this Transform t, Vector3 endValue, float duration) =>
            To(t, () => V(t.position), v => t.position = P(v), V(endValue), duration);

        public static Tween DOMoveY(this Transform t, float endValue, float duration) =>
            To(t, () => new V4(t.position.y), v => t.position = new Vector3(t.position.x, v.X, t.position.z), new V4(endValue), duration);

        public static Tween DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            To(t, () => V(t.localPosition), v => t.localPosition = P(v), V(endValue), duration);

        /// <summary>
        /// The snapping argument is ignored here, unlike DOTween, which rounds the tweened values
        /// to whole numbers when it is true.
        /// </summary>
        public static Tween DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            To(t, () => new V4(t.localPosition.x), v => t.localPosition = new Vector3(v.X, t.localPosition.y, t.localPosition.z), new V4(endValue), duration);

        public static Tween DOScale(this Transform t, Vector3 endValue, float duration) =>
            To(t, () => V(t.localScale), v => t.localScale = P(v), V(endValue), duration);

        public static Tween DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tween DOScaleX(this Transform t, float endValue, float duration) =>
            To(t, () => new V4(t.localScale.x), v => t.localScale = new Vector3(v.X, t.localScale.y, t.localScale.z), new V4(endValue), duration);

        /// <summary>
        /// The vibrato argument is ignored here, unlike DOTween, where it sets how often the shake
        /// vibrates; this stub adds a fresh random offset each frame that shrinks linearly to zero.
        /// </summary>
        public static Tween DOShakePosition(this Transform t, float duration, float strength, int vibrato = 10) =>
            new Tween(duration) { target = t, get = () => V(t.position), set = v => t.position = P(v), shake = new V4(strength, strength, strength, 0) };

        /// <summary>
        /// Both vibrato and randomness are ignored here, unlike DOTween, which uses them to shape
        /// the shake.
        /// </summary>
        public static Tween DOShakeRotation(this Transform t, float duration, float strength, int vibrato, float randomness) =>
            new Tween(duration) { target = t, get = () => V(t.eulerAngles), set = v => t.eulerAngles = P(v), shake = new V4(strength, strength, strength, 0) };

        /// <summary>Stops the transform's tweens where they stand.</summary>
        public static int DOKill(this Transform t) => DOTween.tweens.RemoveAll(tween => tween.target == t);

        public static Tween DOColor(this Material m, Color endValue, float duration) => m.DOColor(endValue, "_Color", duration);

        public static Tween DOColor(this Material m, Color endValue, string property, float duration) =>
            To(m, () => C(m.GetColor(property)), v => m.SetColor(property, new Color(v.X, v.Y, v.Z, v.W)), C(endValue), duration);
    }
}
