// Stand-in for DOTween (DG.Tweening): the DO* shortcuts on Transform, RectTransform, Image and Material.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Vector3 L(Vector3 a, Vector3 b, float k)
        {
            return k == 1f ? b : a + (b - a) * k;
        }

        static float L(float a, float b, float k)
        {
            return k == 1f ? b : a + (b - a) * k;
        }

        static Tween Vec(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            Vector3 s = Vector3.zero;
            return Tween.Add(t, duration, () => s = get(), k => set(L(s, end, k)));
        }

        // Changes one axis (0 x, 1 y, 2 z) and leaves the others as they are each frame.
        static Tween Axis(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, int axis, float end)
        {
            float s = 0;
            return Tween.Add(t, duration, () =>
            {
                Vector3 v = get();
                s = axis == 0 ? v.x : axis == 1 ? v.y : v.z;
            }, k =>
            {
                Vector3 v = get();
                float x = L(s, end, k);
                set(new Vector3(axis == 0 ? x : v.x, axis == 1 ? x : v.y, axis == 2 ? x : v.z));
            });
        }

        static float Delta(float a, float b)
        {
            float d = (b - a) % 360;
            return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
        }

        // Fast takes the shortest way on each axis; FastBeyond360 goes to the given angles as they are.
        static Tween Rot(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end, RotateMode mode)
        {
            Vector3 s = Vector3.zero, e = end;
            return Tween.Add(t, duration, () =>
            {
                s = get();
                if (mode == RotateMode.Fast)
                    e = new Vector3(s.x + Delta(s.x, end.x), s.y + Delta(s.y, end.y), s.z + Delta(s.z, end.z));
            }, k => set(k == 1f ? end : L(s, e, k)));
        }

        /// <summary>
        /// The snapping argument is ignored in this stub, so positions are never rounded to whole
        /// numbers, unlike DOTween, which snaps them when it is true.
        /// </summary>
        public static Tween DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vec(t, duration, () => t.position, v => t.position = v, endValue);
        }

        public static Tween DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return Vec(t, duration, () => t.localPosition, v => t.localPosition = v, endValue);
        }

        public static Tween DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return Axis(t, duration, () => t.localPosition, v => t.localPosition = v, 0, endValue);
        }

        public static Tween DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return Axis(t, duration, () => t.localPosition, v => t.localPosition = v, 1, endValue);
        }

        public static Tween DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rot(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, endValue, mode);
        }

        public static Tween DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rot(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, mode);
        }

        public static Tween DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return Vec(t, duration, () => t.localScale, v => t.localScale = v, endValue);
        }

        public static Tween DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DOScaleZ(this Transform t, float endValue, float duration)
        {
            return Axis(t, duration, () => t.localScale, v => t.localScale = v, 2, endValue);
        }

        // Moves straight to endValue while jumping numJumps arcs of height jumpPower.
        public static Tween DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 s = Vector3.zero;
            return Tween.Add(t, duration, () => s = t.localPosition, k =>
            {
                Vector3 v = L(s, endValue, k);
                if (k != 1f)
                    v.y += jumpPower * (float)Math.Abs(Math.Sin(k * numJumps * Math.PI));
                t.localPosition = v;
            });
        }

        public static Tween DOAnchorPosY(this RectTransform t, float endValue, float duration)
        {
            float s = 0;
            return Tween.Add(t, duration, () => s = t.anchoredPosition.y, k =>
                t.anchoredPosition = new Vector2(t.anchoredPosition.x, L(s, endValue, k)));
        }

        public static Tween DOColor(this Image t, Color endValue, float duration)
        {
            Color s = Color.white;
            return Tween.Add(t, duration, () => s = t.color, k =>
                t.color = k == 1f ? endValue : new Color(L(s.r, endValue.r, k), L(s.g, endValue.g, k), L(s.b, endValue.b, k), L(s.a, endValue.a, k)));
        }

        public static Tween DOFade(this Image t, float endValue, float duration)
        {
            float s = 0;
            return Tween.Add(t, duration, () => s = t.color.a, k =>
            {
                Color c = t.color;
                c.a = L(s, endValue, k);
                t.color = c;
            });
        }

        public static Tween DOVector(this Material m, Vector4 endValue, string property, float duration)
        {
            Vector4 s = Vector4.zero;
            return Tween.Add(m, duration, () => s = m.GetVector(property), k =>
                m.SetVector(property, k == 1f ? endValue
                    : new Vector4(L(s.x, endValue.x, k), L(s.y, endValue.y, k), L(s.z, endValue.z, k), L(s.w, endValue.w, k))));
        }
    }
}
