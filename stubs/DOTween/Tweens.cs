// Stand-in for DOTween's tweens: tweeners and sequences that interpolate over the PlayerLoop's time with real eases, delays and loops.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only a few of DOTween's eases exist here; its Ease enum has many more, such as InQuad and
    /// InOutSine.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        InBack,
        OutBack,
        InOutBack,
        OutFlash,
        InOutFlash
    }

    /// <summary>
    /// Only LocalAxisAdd exists here; DOTween's RotateMode also has Fast, FastBeyond360 and
    /// WorldAxisAdd.
    /// </summary>
    public enum RotateMode
    {
        LocalAxisAdd
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsedDelay, position;
        internal int loops = 1;
        internal bool ignoreTimeScale, isRelative, started, complete, isActive = true;
        internal float seqStart;
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        internal TweenCallback onStart, onComplete;

        protected Tween()
        {
            DOTween.tweens.Add(this);
        }

        /// <summary>
        /// Takes no includeLoops argument, unlike DOTween's Duration: loops are always counted, and
        /// infinite loops give infinity, as in DOTween.
        /// </summary>
        public float Duration() => loops < 0 ? float.PositiveInfinity : duration * loops;

        public void Kill(bool complete = false)
        {
            if (!isActive)
            {
                return;
            }
            if (complete && loops >= 0)
            {
                Goto(Duration());
            }
            isActive = false;
            DOTween.tweens.Remove(this);
        }

        internal void Update(float dt)
        {
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay)
                {
                    return;
                }
                dt = elapsedDelay - delay;
            }
            Goto(position + dt);
        }

        internal void Goto(float to)
        {
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
            }
            float full = Duration();
            bool end = to >= full;
            position = end ? full : to;
            int loop = end ? Math.Max(loops, 1) - 1 : (int)(position / duration);
            // Every loop replays from the start, so there is no LoopType here and nothing like
            // DOTween's Yoyo or Incremental loops.
            Apply(loop, end ? duration : position - loop * duration);
            if (end && !complete)
            {
                complete = true;
                onComplete?.Invoke();
            }
        }

        internal void Rewind()
        {
            if (started)
            {
                complete = false;
                position = 0f;
                Apply(0, 0f);
            }
        }

        internal virtual bool TargetDestroyed() => target is UnityEngine.Object o && o == null;

        protected virtual void Startup()
        {
        }

        protected abstract void Apply(int loop, float at);
    }

    public abstract class Tweener : Tween
    {
        protected float Eased(float at) => Evaluate(ease, duration > 0f ? at / duration : 1f, overshoot);

        private static float Evaluate(Ease ease, float t, float s)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InBack:
                    return t * t * ((s + 1f) * t - s);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InOutBack:
                    s *= 1.525f;
                    t *= 2f;
                    if (t < 1f)
                    {
                        return 0.5f * (t * t * ((s + 1f) * t - s));
                    }
                    t -= 2f;
                    return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                case Ease.OutFlash:
                case Ease.InOutFlash:
                    return Flash(t, (int)s, ease == Ease.InOutFlash);
                default:
                    return -t * (t - 2f);
            }
        }

        private static float Flash(float t, int flashes, bool inOut)
        {
            int step = Mathf.CeilToInt(t * flashes);
            t = t * flashes - (step - 1);
            if (step % 2 == 0)
            {
                t = 1f - t;
            }
            return !inOut ? -t * (t - 2f) : (t *= 2f) < 1f ? 0.5f * t * t : -0.5f * ((t - 1f) * (t - 3f) - 1f);
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> children = new List<Tween>();
        private float lastInsert;
        private int currentLoop;

        public Sequence Append(Tween t) => Insert(duration, t);

        public Sequence Join(Tween t) => Insert(lastInsert, t);

        private Sequence Insert(float at, Tween t)
        {
            DOTween.tweens.Remove(t);
            lastInsert = t.seqStart = at + t.delay;
            t.delay = 0f;
            duration = Math.Max(duration, t.seqStart + t.Duration());
            children.Add(t);
            return this;
        }

        internal override bool TargetDestroyed() => base.TargetDestroyed() || children.Exists(c => c.TargetDestroyed());

        protected override void Apply(int loop, float at)
        {
            if (currentLoop < loop)
            {
                Seek(duration);
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    children[i].Rewind();
                }
                currentLoop = loop;
            }
            Seek(at);
        }

        private void Seek(float at)
        {
            foreach (Tween child in children)
            {
                if (at >= child.seqStart && !child.complete)
                {
                    child.Goto(at >= child.seqStart + child.Duration() ? child.Duration() : at - child.seqStart);
                }
            }
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, T> add;
        private T startValue, endValue;

        internal TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        protected override void Startup()
        {
            startValue = getter();
            if (isRelative)
            {
                endValue = add(startValue, endValue);
            }
        }

        protected override void Apply(int loop, float at) => setter(lerp(startValue, endValue, Eased(at)));
    }
}
