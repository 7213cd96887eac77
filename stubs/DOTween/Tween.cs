// Stand-in for the DOTween plug-in: Tween, Tweener and Sequence, run over game time through Engine.Every.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate void TweenCallback();
}

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration;          // one loop, in seconds
        internal int loops = 1;           // -1: forever (each loop restarts)
        internal Ease ease = Ease.OutQuad; // DOTween's default ease
        internal TweenCallback onComplete;
        internal bool nested;             // inserted into a Sequence: it runs on the sequence's clock
        int lastLoop;
        bool completed;

        protected Tween()
        {
            float elapsed = 0f;
            Engine.Every(dt =>
            {
                if (nested || !Alive()) return false;
                elapsed += dt;
                return !Seek(elapsed);
            });
        }

        internal float Length => loops < 0 ? float.PositiveInfinity : duration * loops;

        internal abstract bool Alive();

        // Shows the tween at `within` seconds into one loop.
        internal abstract void Render(float within);

        // Moves to `time` seconds since the start; true (and OnComplete once) when the whole tween has ended.
        internal bool Seek(float time)
        {
            bool end = time >= Length;
            if (end) time = Length;
            int loop = duration > 0f ? (int)(time / duration) : 0;
            float within = time - loop * duration;
            if (end && loop > 0 && within <= 0f) { loop--; within = duration; }
            if (loop > lastLoop) { Render(duration); lastLoop = loop; }
            Render(within);
            if (end && !completed) { completed = true; onComplete?.Invoke(); }
            return end;
        }

        internal void Rewind() { lastLoop = 0; completed = false; }
    }

    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Func<Action<float>> begin;
        Action<float> apply;

        // begin is called at the first frame: it reads the start value and gives the setter of the eased fraction.
        internal Tweener(UnityEngine.Object target, float secs, Func<Action<float>> begin)
        {
            this.target = target;
            duration = secs;
            this.begin = begin;
        }

        internal override bool Alive() => (object)target == null || target != null;

        internal override void Render(float within)
        {
            if (!Alive()) return;
            if (apply == null) apply = begin();
            apply(Eased(duration > 0f ? within / duration : 1f));
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.OutQuad: return t * (2f - t);
                case Ease.OutCirc: return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.OutBack:
                    const float s = 1.70158f;
                    return (t - 1f) * (t - 1f) * ((s + 1f) * (t - 1f) + s) + 1f;
                default: return t;
            }
        }
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> parts = new List<KeyValuePair<float, Tween>>();
        float last;

        internal Sequence() { }

        public Sequence Insert(float atPosition, Tween t)
        {
            t.nested = true;
            parts.Add(new KeyValuePair<float, Tween>(atPosition, t));
            duration = Math.Max(duration, atPosition + (t.loops < 0 ? t.duration : t.Length));
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override bool Alive() => parts.Count == 0 || parts.Exists(p => p.Value.Alive());

        internal override void Render(float within)
        {
            if (within < last) foreach (var p in parts) p.Value.Rewind();
            last = within;
            foreach (var p in parts)
                if (within >= p.Key) p.Value.Seek(within - p.Key);
        }
    }
}
