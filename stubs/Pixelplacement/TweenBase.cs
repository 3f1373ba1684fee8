// Stand-in for Surge's (Pixelplacement) tween engine: TweenBase, the handle every Tween call returns,
// and the one generic tween that does the work (in Pixelplacement.TweenSystem). Tweens run on
// UnityEngine.PlayerLoop.Updating, once a frame: after the delay the start callback runs, the value
// follows the ease curve, loops or ping-pongs, and at the end is left at the end value before the
// complete callback runs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Pixelplacement;
using Object = UnityEngine.Object;

namespace Pixelplacement.TweenSystem
{
    public abstract class TweenBase
    {
        static readonly List<TweenBase> active = new List<TweenBase>();
        static bool hooked;

        // A destroyed target ends the tween; a tween on the same target and property ends the older one when
        // it begins (after its delay). Value tweens have no target.
        readonly Object target;
        readonly string property;
        float duration, delay;
        AnimationCurve easeCurve;
        Tween.LoopType loop;
        Action startCallback, completeCallback;
        bool obeyTimescale, easeInCompleted;

        float clock;          // seconds since (re)start, delay included
        bool begun, backwards;

        protected TweenBase(Object target, string property)
        {
            this.target = target;
            this.property = property;
        }

        /// <summary>Freezes the tween where it is.</summary>
        public void Stop() => active.Remove(this);

        /// <summary>Plays the tween again from its start value, delay included.</summary>
        public void Start()
        {
            clock = 0f;
            begun = backwards = false;
            if (!active.Contains(this)) active.Add(this);
        }

        /// <summary>Jumps to the end value and runs the complete callback.</summary>
        public void Finish()
        {
            active.Remove(this);
            if (TargetGone) return;
            if (!begun) CaptureStart();
            Apply(1f, false);
            completeCallback?.Invoke();
        }

        internal TweenBase Play(float duration, float delay, AnimationCurve easeCurve, Tween.LoopType loop, Action startCallback, Action completeCallback,
            bool obeyTimescale, bool easeInCompleted)
        {
            this.duration = duration;
            this.delay = delay;
            this.easeCurve = easeCurve;
            this.loop = loop;
            this.startCallback = startCallback;
            this.completeCallback = completeCallback;
            this.obeyTimescale = obeyTimescale;
            this.easeInCompleted = easeInCompleted;
            if (!hooked)
            {
                hooked = true;
                PlayerLoop.Updating += TickAll;
            }
            Start();
            return this;
        }

        bool TargetGone => !ReferenceEquals(target, null) && !target;

        static void TickAll()
        {
            foreach (var tween in active.ToList())
            {
                if (!active.Contains(tween)) continue;
                try { tween.Tick(); }
                catch (Exception e)   // a throwing callback is logged and ends only its own tween
                {
                    active.Remove(tween);
                    Debug.LogException(e);
                }
            }
        }

        void Tick()
        {
            if (TargetGone)
            {
                active.Remove(this);
                return;
            }
            clock += obeyTimescale ? Time.deltaTime : Time.unscaledDeltaTime;
            if (clock < delay) return;
            if (!begun)
            {
                begun = true;
                if (!ReferenceEquals(target, null))
                    foreach (var other in active.Where(t => t != this && t.property == property && ReferenceEquals(t.target, target)).ToList())
                        active.Remove(other);
                CaptureStart();
                startCallback?.Invoke();
                if (!active.Contains(this)) return;
            }
            float elapsed = clock - delay;
            if (duration > 0f && elapsed < duration)
            {
                Apply(elapsed / duration, backwards);
                return;
            }
            // One pass is over.
            if (loop == Tween.LoopType.None || easeInCompleted)
            {
                active.Remove(this);
                Apply(1f, backwards);
                completeCallback?.Invoke();
                return;
            }
            if (loop == Tween.LoopType.PingPong) backwards = !backwards;
            clock = delay + (duration > 0f ? elapsed % duration : 0f);
            Apply((clock - delay) / Math.Max(duration, 1e-6f), backwards);
        }

        void Apply(float percentage, bool reversed)
        {
            float eased = easeCurve != null ? easeCurve.Evaluate(percentage) : percentage;
            Set(reversed ? 1f - eased : eased);
        }

        /// <summary>Reads the start value from the target if the call gave none (once, when the tween first begins).</summary>
        internal abstract void CaptureStart();

        internal abstract void Set(float amount);
    }

    internal sealed class TweenOf<T> : TweenBase
    {
        readonly Func<T> read;
        readonly Action<T> write;
        readonly Func<T, T, float, T> lerp;
        readonly T endValue;
        T startValue;
        bool hasStart;

        internal TweenOf(Object target, string property, T startValue, bool hasStart, T endValue, Func<T> read, Action<T> write, Func<T, T, float, T> lerp)
            : base(target, property)
        {
            this.startValue = startValue;
            this.hasStart = hasStart;
            this.endValue = endValue;
            this.read = read;
            this.write = write;
            this.lerp = lerp;
        }

        internal override void CaptureStart()
        {
            if (hasStart) return;
            startValue = read();
            hasStart = true;
        }

        internal override void Set(float amount) => write(lerp(startValue, endValue, amount));
    }
}
