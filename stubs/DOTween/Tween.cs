// Stand-in for DOTween (DG.Tweening): tweens that run on the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InExpo, OutQuad, OutCubic, OutBack }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360 }

    public class Tween
    {
        static readonly List<Tween> active = new List<Tween>();

        UnityEngine.Object target;
        float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal Action onComplete;
        Action begin;
        Action<float> apply;
        float elapsed;
        bool started;
        internal bool dead;

        static Tween()
        {
            Engine.Tick += Update;
        }

        internal static Tween Add(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            Tween t = new Tween { target = target, duration = duration, begin = begin, apply = apply };
            active.Add(t);
            return t;
        }

        static void Update()
        {
            foreach (Tween t in active.ToArray())
            {
                if (!t.dead)
                    t.Advance(Time.deltaTime);
            }
            active.RemoveAll(t => t.dead);
        }

        void Advance(float dt)
        {
            if (target == null)
            {
                dead = true;
                return;
            }
            if (!started)
            {
                started = true;
                begin();
            }
            elapsed += dt;
            if (duration <= 0 || (loops >= 0 && elapsed >= duration * loops - 1e-4f))
            {
                // A Yoyo with an even number of legs ends where it started.
                apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
                dead = true;
                if (onComplete != null)
                    onComplete();
                return;
            }
            int leg = (int)(elapsed / duration);
            float k = elapsed / duration - leg;
            if (loopType == LoopType.Yoyo && leg % 2 == 1)
                k = 1 - k;
            apply(Eval(k));
        }

        float Eval(float k)
        {
            switch (ease)
            {
                case Ease.InExpo:
                    return k == 0 ? 0 : (float)Math.Pow(2, 10 * (k - 1));
                case Ease.OutQuad:
                    return 1 - (1 - k) * (1 - k);
                case Ease.OutCubic:
                    return 1 - (1 - k) * (1 - k) * (1 - k);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    float m = k - 1;
                    return 1 + m * m * ((s + 1) * m + s);
                default:
                    return k;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        // Every caller kills without completing: the tween just stops.
        public static void Kill(this Tween t, bool complete = false)
        {
            // DOTween's Kill(true) would first jump the tween to its end and fire OnComplete
            // before killing it. Here the complete argument is ignored.
            if (t != null)
                t.dead = true;
        }

        public static Tween SetEase(this Tween t, Ease ease)
        {
            t.ease = ease;
            return t;
        }

        public static Tween SetLoops(this Tween t, int loops, LoopType loopType = LoopType.Restart)
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        // Time.timeScale is not modelled, so independent update changes nothing here.
        public static Tween SetUpdate(this Tween t, bool isIndependentUpdate)
        {
            return t;
        }

        public static Tween OnComplete(this Tween t, Action action)
        {
            t.onComplete = action;
            return t;
        }
    }
}
