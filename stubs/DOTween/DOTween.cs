// Stand-in for DOTween's entry points: DOTween, DOVirtual, tween settings and the component shortcuts, updated from the PlayerLoop.
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            PlayerLoop.OnTweenUpdate += Update;
        }

        public static Sequence Sequence() => new Sequence();

        public static TweenerCore<float> To(DOSetter<float> setter, float startValue, float endValue, float duration)
            => ToFloat(null, () => startValue, setter, endValue, duration);

        /// <summary>
        /// Takes no alsoCheckIfIsPlaying argument here, unlike DOTween.IsTweening.
        /// </summary>
        public static bool IsTweening(object target) => tweens.Exists(t => t.isActive && Equals(t.target, target));

        /// <summary>
        /// Returns nothing here; DOTween.KillAll returns the number of tweens killed.
        /// </summary>
        public static void KillAll(bool complete = false) => tweens.ToList().ForEach(t => t.Kill(complete));

        internal static void Kill(object target, bool complete) => tweens.FindAll(t => Equals(t.target, target)).ForEach(t => t.Kill(complete));

        internal static TweenerCore<float> ToFloat(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            new TweenerCore<float>(target, getter, setter, endValue, duration, (a, b, e) => a + (b - a) * e, (a, b) => a + b);

        internal static TweenerCore<Vector2> ToVector2(object target, DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            new TweenerCore<Vector2>(target, getter, setter, endValue, duration, (a, b, e) => a + (b - a) * e, (a, b) => a + b);

        internal static TweenerCore<Vector3> ToVector3(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            new TweenerCore<Vector3>(target, getter, setter, endValue, duration, (a, b, e) => a + (b - a) * e, (a, b) => a + b);

        private static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.isActive)
                {
                    continue;
                }
                if (t.TargetDestroyed())
                {
                    t.Kill();
                    continue;
                }
                t.Update(t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
                if (t.complete)
                {
                    t.Kill();
                }
            }
        }
    }

    public static class DOVirtual
    {
        public static Sequence DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence();
            s.duration = delay;
            s.ignoreTimeScale = ignoreTimeScale;
            s.onComplete = callback;
            return s;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>
        /// The period argument is dropped here; DOTween stores it for elastic and flash eases.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease, float overshootOrAmplitude, float period) where T : Tween
        {
            t.ease = ease;
            t.overshoot = overshootOrAmplitude;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.ignoreTimeScale = isIndependentUpdate;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.isRelative = true;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>
        /// A no-op here; in DOTween, Play starts or resumes a paused tween.
        /// </summary>
        public static T Play<T>(this T t) where T : Tween => t;
    }

    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3> DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.ToVector3(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static TweenerCore<Vector3> DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static TweenerCore<float> DOLocalMoveX(this Transform target, float endValue, float duration) =>
            DOTween.ToFloat(target, () => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration);

        public static TweenerCore<float> DOLocalMoveY(this Transform target, float endValue, float duration) =>
            DOTween.ToFloat(target, () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration);

        public static TweenerCore<float> DOLocalMoveZ(this Transform target, float endValue, float duration) =>
            DOTween.ToFloat(target, () => target.localPosition.z, z => target.localPosition = new Vector3(target.localPosition.x, target.localPosition.y, z), endValue, duration);

        public static TweenerCore<Vector3> DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            new TweenerCore<Vector3>(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration,
                (a, b, e) => a + new Vector3(Mathf.DeltaAngle(a.x, b.x), Mathf.DeltaAngle(a.y, b.y), Mathf.DeltaAngle(a.z, b.z)) * e, (a, b) => a + b);

        public static TweenerCore<Vector3> DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 current = Vector3.zero;
            return DOTween.ToVector3(target, () => current, v =>
            {
                target.localPosition += v - current;
                current = v;
            }, byValue, duration);
        }

        /// <summary>
        /// The mode argument is ignored here, while DOTween applies the given RotateMode.
        /// </summary>
        public static TweenerCore<Vector3> DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode)
        {
            Vector3 current = Vector3.zero;
            return DOTween.ToVector3(target, () => current, v =>
            {
                target.localRotation *= Quaternion.Euler(v - current);
                current = v;
            }, byValue, duration);
        }

        public static TweenerCore<Vector2> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration) =>
            DOTween.ToVector2(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration);

        public static TweenerCore<Vector2> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) =>
            DOTween.ToVector2(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);

        public static TweenerCore<float> DOFade(this Graphic target, float endValue, float duration) =>
            DOTween.ToFloat(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);

        public static TweenerCore<float> DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.ToFloat(target, () => target.alpha, a => target.alpha = a, endValue, duration);

        public static TweenerCore<float> DOFade(this AudioSource target, float endValue, float duration) =>
            DOTween.ToFloat(target, () => target.volume, v => target.volume = v, endValue, duration);

        public static TweenerCore<float> DOFillAmount(this Image target, float endValue, float duration) =>
            DOTween.ToFloat(target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration);

        /// <summary>
        /// Returns nothing here; DOTween's DOKill returns how many tweens it killed.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
