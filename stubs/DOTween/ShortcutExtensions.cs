// Stand-in for DOTween's shortcut and settings extensions (DOLocalMove, DOScale, DOFade, ..., SetEase, SetLoops, OnComplete).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Kills the tweens whose target is this component. Callers never ask to complete them.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                Vector3 start = target.localPosition;
                return t => target.localPosition = Lerp(start, endValue, t);
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float start = target.localPosition.x;
                return t =>
                {
                    Vector3 p = target.localPosition;
                    target.localPosition = new Vector3(start + (endValue - start) * t, p.y, p.z);
                };
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float start = target.localPosition.y;
                return t =>
                {
                    Vector3 p = target.localPosition;
                    target.localPosition = new Vector3(p.x, start + (endValue - start) * t, p.z);
                };
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return t => target.localScale = Lerp(start, endValue, t);
            });
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float start = target.localScale.y;
                return t =>
                {
                    Vector3 s = target.localScale;
                    target.localScale = new Vector3(s.x, start + (endValue - start) * t, s.z);
                };
            });
        }

        /// <summary>
        /// Euler angles: Fast turns each axis the short way, FastBeyond360 goes straight to the value, the Add modes add it.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Make(target, duration, () =>
            {
                Vector3 start = target.localEulerAngles;
                Vector3 end = RotateEnd(start, endValue, mode);
                return t => target.localEulerAngles = Lerp(start, end, t);
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.LocalAxisAdd)
            {
                return DOLocalRotate(target, endValue, duration, mode);
            }
            return Make(target, duration, () =>
            {
                Vector3 start = target.eulerAngles;
                Vector3 end = RotateEnd(start, endValue, mode);
                return t => target.eulerAngles = Lerp(start, end, t);
            });
        }

        /// <summary>
        /// A fading shake around the start rotation (randomness unused): it ends back at the start.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90)
        {
            Tweener tween = Make(target, duration, () =>
            {
                Vector3 start = target.localEulerAngles;
                return t =>
                {
                    float k = (float)Math.Sin(2 * Math.PI * vibrato * t) * (1 - t);
                    target.localEulerAngles = new Vector3(start.x + strength.x * k, start.y + strength.y * k, start.z + strength.z * k);
                };
            });
            tween.ease = Ease.Linear;
            return tween;
        }

        /// <summary>
        /// Straight lines at constant speed from the current local position through the points (only PathType.Linear is played).
        /// </summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            return Make(target, duration, () =>
            {
                Vector3[] points = new Vector3[path.Length + 1];
                points[0] = target.localPosition;
                path.CopyTo(points, 1);
                float[] lengths = new float[points.Length];
                for (int i = 1; i < points.Length; i++)
                {
                    lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
                }
                float total = lengths[points.Length - 1];
                return t =>
                {
                    float d = total * t;
                    int i = 1;
                    while (i < points.Length - 1 && lengths[i] < d)
                    {
                        i++;
                    }
                    float segment = lengths[i] - lengths[i - 1];
                    target.localPosition = segment > 0 ? Lerp(points[i - 1], points[i], (d - lengths[i - 1]) / segment) : points[i];
                };
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                Vector2 start = target.anchoredPosition;
                return t => target.anchoredPosition = new Vector2(start.x + (endValue.x - start.x) * t, start.y + (endValue.y - start.y) * t);
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float start = target.color.a;
                return t =>
                {
                    Color c = target.color;
                    target.color = new Color(c.r, c.g, c.b, start + (endValue - start) * t);
                };
            });
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float start = target.color.a;
                return t =>
                {
                    Color c = target.color;
                    target.color = new Color(c.r, c.g, c.b, start + (endValue - start) * t);
                };
            });
        }

        private static Tweener Make(object target, float duration, Func<Action<float>> startup)
        {
            return DOTween.Add(new Tweener(target, duration, startup));
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        private static Vector3 RotateEnd(Vector3 start, Vector3 endValue, RotateMode mode)
        {
            switch (mode)
            {
                case RotateMode.Fast:
                    return new Vector3(start.x + ShortAngle(start.x, endValue.x), start.y + ShortAngle(start.y, endValue.y), start.z + ShortAngle(start.z, endValue.z));
                case RotateMode.FastBeyond360:
                    return endValue;
                default:
                    return new Vector3(start.x + endValue.x, start.y + endValue.y, start.z + endValue.z);
            }
        }

        /// <summary>
        /// Signed turn from one angle to another, in -180..180.
        /// </summary>
        private static float ShortAngle(float from, float to)
        {
            float d = (to - from) % 360;
            if (d > 180)
            {
                d -= 360;
            }
            else if (d < -180)
            {
                d += 360;
            }
            return d;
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
        /// -1 = infinite.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
