// Stand-in for Surge's (Pixelplacement) static Tween class: the call shapes src makes, each a thin
// wrapper that builds one TweenOf<T> (see TweenBase.cs). Every delay defaults to 0 because some calls
// leave it out. easeInCompleted is not a Surge parameter; src's WaveEffect passes it by name, and here
// it makes the tween end (and call its complete callback) after its first pass even when it loops.
using System;
using Pixelplacement.TweenSystem;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Pixelplacement
{
    /// <summary>
    /// Each public call builds one TweenOf through Make, handing it a reader and a writer for the
    /// target's property and a lerp for its type; Play then stores the timing and callbacks and
    /// starts it at once. Without a start value, hasStart is false, so the reader supplies the
    /// start only when the tween begins after its delay. The property strings decide which tweens
    /// end each other on one target object: Position, LocalPosition and AnchoredPosition all use
    /// "Position", so the later one ends the earlier. Value overloads pass no target and no reader,
    /// and Make turns a null callback into a writer that does nothing. For LocalRotation,
    /// NearestAngles shifts each start angle by Wrap180 of its difference from the end angle, so
    /// going from 350 to 10 gives 10 + Wrap180(340) = -10 as the start.
    /// </summary>
    public static class Tween
    {
        public enum LoopType { None, Loop, PingPong }

        // Curves from 0 to 1 over 0 to 1; the tangents give: in = slow start, out = slow end, strong = a
        // steeper (cubic) start, back = dips below 0 before rising, bounce = lands and bounces twice.
        public static AnimationCurve EaseLinear { get; } = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
        public static AnimationCurve EaseIn { get; } = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 2f, 2f));
        public static AnimationCurve EaseOut { get; } = new AnimationCurve(new Keyframe(0f, 0f, 2f, 2f), new Keyframe(1f, 1f, 0f, 0f));
        public static AnimationCurve EaseInStrong { get; } = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 3f, 3f));
        public static AnimationCurve EaseInBack { get; } = new AnimationCurve(new Keyframe(0f, 0f, -1f, -1f), new Keyframe(1f, 1f, 3f, 3f));
        public static AnimationCurve EaseBounce { get; } = new AnimationCurve(
            new Keyframe(0f, 0f, 0f, 0f), new Keyframe(0.5f, 1f, 4f, -1.5f), new Keyframe(0.7f, 0.85f, 0f, 0f),
            new Keyframe(0.85f, 1f, 1.5f, -0.8f), new Keyframe(0.925f, 0.97f, 0f, 0f), new Keyframe(1f, 1f, 0.8f, 0f));

        // Color of a Graphic (Image, Text, TMP_Text); without a start value it starts from the current colour.
        public static TweenBase Color(Graphic target, Color endValue, float duration, float delay = 0f, AnimationCurve easeCurve = null, LoopType loop = LoopType.None,
            Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true, bool easeInCompleted = false) =>
            GraphicColor(target, default, false, endValue).Play(duration, delay, easeCurve, loop, startCallback, completeCallback, obeyTimescale, easeInCompleted);

        public static TweenBase Color(Graphic target, Color startValue, Color endValue, float duration, float delay = 0f, AnimationCurve easeCurve = null, LoopType loop = LoopType.None,
            Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true, bool easeInCompleted = false) =>
            GraphicColor(target, startValue, true, endValue).Play(duration, delay, easeCurve, loop, startCallback, completeCallback, obeyTimescale, easeInCompleted);

        // Value tweens have no target: they only feed the update callback.
        public static TweenBase Value(float startValue, float endValue, Action<float> valueUpdated, float duration, float delay = 0f, AnimationCurve easeCurve = null, LoopType loop = LoopType.None,
            Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true, bool easeInCompleted = false) =>
            Make(null, null, startValue, true, endValue, null, valueUpdated, Mathf.LerpUnclamped).Play(duration, delay, easeCurve, loop, startCallback, completeCallback, obeyTimescale, easeInCompleted);

        // Int values: the callback gets whole numbers only. Every parameter is required so that only the
        // full-length call with int literals and a lambda (CourtroomTweenController:338) binds here; the
        // shorter int-literal calls with float method groups (PostProcessTweener:52,79,83) would otherwise
        // pick this overload and fail the method-group conversion.
        public static TweenBase Value(int startValue, int endValue, Action<int> valueUpdated, float duration, float delay, AnimationCurve easeCurve, LoopType loop,
            Action startCallback, Action completeCallback, bool obeyTimescale) =>
            Make(null, null, startValue, true, endValue, null, valueUpdated, (a, b, t) => Mathf.RoundToInt(Mathf.LerpUnclamped(a, b, t)))
                .Play(duration, delay, easeCurve, loop, startCallback, completeCallback, obeyTimescale, false);

        public static TweenBase Value(Vector2 startValue, Vector2 endValue, Action<Vector2> valueUpdated, float duration, float delay = 0f, AnimationCurve easeCurve = null, LoopType loop = LoopType.None,
            Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true, bool easeInCompleted = false) =>
            Make(null, null, startValue, true, endValue, null, valueUpdated, Vector2.LerpUnclamped).Play(duration, delay, easeCurve, loop, startCallback, completeCallback, obeyTimescale, easeInCompleted);

        public static TweenBase Value(Color startValue, Color endValue, Action<Color> valueUpdated, float duration, float delay = 0f, AnimationCurve easeCurve = null, LoopType loop = LoopType.None,
            Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true, bool easeInCompleted = false) =>
            Make(null, null, startValue, true, endValue, null, valueUpdated, UnityEngine.Color.LerpUnclamped).Play(duration, delay, easeCurve, loop, startCallback, completeCallback, obeyTimescale, easeInCompleted);

        // RectTransform.sizeDelta.
        public static TweenBase Size(RectTransform target, Vector2 endValue, float duration, float delay = 0f, AnimationCurve easeCurve = null, LoopType loop = LoopType.None,
            Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true, bool easeInCompleted = false) =>
            SizeDelta(target, default, false, endValue).Play(duration, delay, easeCurve, loop, startCallback, completeCallback, obeyTimescale, easeInCompleted);

        public static TweenBase Size(RectTransform target, Vector2 startValue, Vector2 endValue, float duration, float delay = 0f, AnimationCurve easeCurve = null, LoopType loop = LoopType.None,
            Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true, bool easeInCompleted = false) =>
            SizeDelta(target, startValue, true, endValue).Play(duration, delay, easeCurve, loop, startCallback, completeCallback, obeyTimescale, easeInCompleted);

        public static TweenBase AnchoredPosition(RectTransform target, Vector2 endValue, float duration, float delay = 0f, AnimationCurve easeCurve = null, LoopType loop = LoopType.None,
            Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true, bool easeInCompleted = false) =>
            Anchored(target, default, false, endValue).Play(duration, delay, easeCurve, loop, startCallback, completeCallback, obeyTimescale, easeInCompleted);

        public static TweenBase AnchoredPosition(RectTransform target, Vector2 startValue, Vector2 endValue, float duration, float delay = 0f, AnimationCurve easeCurve = null, LoopType loop = LoopType.None,
            Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true, bool easeInCompleted = false) =>
            Anchored(target, startValue, true, endValue).Play(duration, delay, easeCurve, loop, startCallback, completeCallback, obeyTimescale, easeInCompleted);

        public static TweenBase Position(Transform target, Vector3 endValue, float duration, float delay = 0f, AnimationCurve easeCurve = null, LoopType loop = LoopType.None,
            Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true, bool easeInCompleted = false) =>
            Make(target, "Position", default, false, endValue, () => target.position, v => target.position = v, Vector3.LerpUnclamped)
                .Play(duration, delay, easeCurve, loop, startCallback, completeCallback, obeyTimescale, easeInCompleted);

        public static TweenBase LocalPosition(Transform target, Vector3 endValue, float duration, float delay = 0f, AnimationCurve easeCurve = null, LoopType loop = LoopType.None,
            Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true, bool easeInCompleted = false) =>
            Make(target, "Position", default, false, endValue, () => target.localPosition, v => target.localPosition = v, Vector3.LerpUnclamped)
                .Play(duration, delay, easeCurve, loop, startCallback, completeCallback, obeyTimescale, easeInCompleted);

        public static TweenBase LocalScale(Transform target, Vector3 endValue, float duration, float delay = 0f, AnimationCurve easeCurve = null, LoopType loop = LoopType.None,
            Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true, bool easeInCompleted = false) =>
            Make(target, "Scale", default, false, endValue, () => target.localScale, v => target.localScale = v, Vector3.LerpUnclamped)
                .Play(duration, delay, easeCurve, loop, startCallback, completeCallback, obeyTimescale, easeInCompleted);

        // Euler angles; the start angles are taken the short way round to the end angles.
        public static TweenBase LocalRotation(Transform target, Vector3 endValue, float duration, float delay = 0f, AnimationCurve easeCurve = null, LoopType loop = LoopType.None,
            Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true, bool easeInCompleted = false) =>
            Make(target, "Rotation", default, false, endValue, () => NearestAngles(target.localRotation.eulerAngles, endValue),
                    v => target.localRotation = Quaternion.Euler(v), Vector3.LerpUnclamped)
                .Play(duration, delay, easeCurve, loop, startCallback, completeCallback, obeyTimescale, easeInCompleted);

        static TweenOf<Color> GraphicColor(Graphic target, Color start, bool hasStart, Color end) =>
            Make(target, "Color", start, hasStart, end, () => target.color, v => target.color = v, UnityEngine.Color.LerpUnclamped);

        static TweenOf<Vector2> SizeDelta(RectTransform target, Vector2 start, bool hasStart, Vector2 end) =>
            Make(target, "Size", start, hasStart, end, () => target.sizeDelta, v => target.sizeDelta = v, Vector2.LerpUnclamped);

        static TweenOf<Vector2> Anchored(RectTransform target, Vector2 start, bool hasStart, Vector2 end) =>
            Make(target, "Position", start, hasStart, end, () => target.anchoredPosition, v => target.anchoredPosition = v, Vector2.LerpUnclamped);

        static TweenOf<T> Make<T>(Object target, string property, T start, bool hasStart, T end, Func<T> read, Action<T> write, Func<T, T, float, T> lerp) =>
            new TweenOf<T>(target, property, start, hasStart, end, read, write ?? (v => { }), lerp);

        static Vector3 NearestAngles(Vector3 from, Vector3 to) =>
            new Vector3(to.x + Wrap180(from.x - to.x), to.y + Wrap180(from.y - to.y), to.z + Wrap180(from.z - to.z));

        static float Wrap180(float degrees)
        {
            degrees %= 360f;
            return degrees > 180f ? degrees - 360f : degrees < -180f ? degrees + 360f : degrees;
        }
    }
}
