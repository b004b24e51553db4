// Stand-in for the Unity engine (UnityEngine): box colliders, Physics.Raycast against 3D boxes and 2D trigger enters.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;

        public Transform transform
        {
            get { return collider is null ? null : collider.transform; }
        }
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            // Only "Fish" is known, as layer 8. Every other name gives -1, even "Default", which
            // Unity maps to layer 0.
            return layerName == "Fish" ? 8 : -1;
        }
    }

    public static class Physics
    {
        // Nearest live BoxCollider on the mask's layers (axis-aligned: position + center and size by scale);
        // like Unity, a box around the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude == 0)
                return false;
            bool hit = false;
            foreach (Component c in Engine.colliders)
            {
                if (!(c is BoxCollider b) || !b.live || ((1 << b.gameObject.layer) & layerMask) == 0)
                    continue;
                Vector3 s = b.transform.lossyScale;
                Vector3 center = b.transform.position + Vector3.Scale(b.center, s);
                Vector3 size = Vector3.Scale(b.size, s);
                Vector3 half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) / 2;
                float t = Entry(origin, d, center - half, center + half);
                if (t >= 0 && t <= maxDistance && (!hit || t < hitInfo.distance))
                {
                    hit = true;
                    hitInfo = new RaycastHit { distance = t, collider = b };
                }
            }
            return hit;
        }

        // Slab test: the distance where the ray enters the box, or -1.
        static float Entry(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                        return -1;
                    continue;
                }
                float a = (min[i] - o[i]) / d[i], b = (max[i] - o[i]) / d[i];
                t0 = Math.Max(t0, Math.Min(a, b));
                t1 = Math.Min(t1, Math.Max(a, b));
            }
            return t0 > t1 || t0 < 0 ? -1 : t0;
        }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<long> touching = new HashSet<long>();

        // OnTriggerEnter2D to both objects when two live BoxCollider2D start to overlap.
        internal static void CheckTriggers()
        {
            // Triggers fire for any two overlapping boxes, with no isTrigger flag and no
            // Rigidbody2D needed, unlike Unity. Rotation is ignored, and only enters are sent,
            // never OnTriggerStay2D or OnTriggerExit2D.
            List<BoxCollider2D> boxes = new List<BoxCollider2D>();
            List<Rect> rects = new List<Rect>();
            foreach (Component c in Engine.colliders)
            {
                if (c is BoxCollider2D b && b.live)
                {
                    Vector3 s = b.transform.lossyScale;
                    Vector2 size = Vector2.Scale(b.size, s);
                    size = new Vector2(Math.Abs(size.x), Math.Abs(size.y));
                    Vector2 center = (Vector2)b.transform.position + Vector2.Scale(b.offset, s);
                    boxes.Add(b);
                    rects.Add(new Rect(center - size / 2, size));
                }
            }
            HashSet<long> now = new HashSet<long>();
            List<BoxCollider2D> enters = new List<BoxCollider2D>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (ReferenceEquals(boxes[i].gameObject, boxes[j].gameObject) || !rects[i].Overlaps(rects[j]))
                        continue;
                    int a = Math.Min(boxes[i].id, boxes[j].id), b = Math.Max(boxes[i].id, boxes[j].id);
                    long key = ((long)a << 32) | (uint)b;
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        enters.Add(boxes[i]);
                        enters.Add(boxes[j]);
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            for (int i = 0; i < enters.Count; i += 2)
            {
                if (enters[i].live && enters[i + 1].live)
                {
                    enters[i].gameObject.SendMessage("OnTriggerEnter2D", enters[i + 1], SendMessageOptions.DontRequireReceiver);
                    enters[i + 1].gameObject.SendMessage("OnTriggerEnter2D", enters[i], SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
