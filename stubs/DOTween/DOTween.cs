// Stand-in for the DOTween plug-in: DOTween.To/Sequence, the Transform shortcuts, SetEase/SetLoops/OnComplete and the enums they take.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only four of DOTween's easing types exist here.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutCirc, OutBack }

    public enum PathType { CatmullRom }

    public enum PathMode { Ignore }

    public static class DOTween
    {
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            new Tweener(null, duration, () => { float a = getter(); return k => setter(a + (endValue - a) * k); });

        public static Sequence Sequence() => new Sequence();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        /// <summary>
        /// Takes only a loop count; DOTween's overload with a LoopType is absent.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () => { Vector3 a = target.localScale; return k => target.localScale = a + (endValue - a) * k; });

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () => { Vector3 a = target.position; return k => target.position = a + (endValue - a) * k; });

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                float a = target.position.y;
                return k => { Vector3 p = target.position; target.position = new Vector3(p.x, a + (endValue - a) * k, p.z); };
            });

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                float a = target.localPosition.y;
                return k => { Vector3 p = target.localPosition; target.localPosition = new Vector3(p.x, a + (endValue - a) * k, p.z); };
            });

        // Moves from the current position through the points, at even speed along straight segments.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode) =>
            new Tweener(target, duration, () =>
            {
                // pathType and pathMode go unused, so CatmullRom gives no curve here as it does in
                // DOTween.
                Vector3[] points = new Vector3[path.Length + 1];
                points[0] = target.position;
                path.CopyTo(points, 1);
                float[] upTo = new float[points.Length];
                for (int i = 1; i < points.Length; i++)
                {
                    Vector3 d = points[i] - points[i - 1];
                    upTo[i] = upTo[i - 1] + (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
                }
                return k =>
                {
                    float at = Math.Clamp(k, 0f, 1f) * upTo[upTo.Length - 1];
                    int i = 1;
                    while (i < points.Length - 1 && upTo[i] < at) i++;
                    float span = upTo[i] - upTo[i - 1];
                    float f = span > 0f ? (at - upTo[i - 1]) / span : 1f;
                    target.position = points[i - 1] + (points[i] - points[i - 1]) * f;
                };
            });
    }
}
