// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform, the hierarchy and its composed world values.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 m_Position;
        Quaternion m_Rotation = Quaternion.identity;
        Vector3 m_Scale = Vector3.one;

        internal Transform()
        {
        }

        internal virtual void CopyFrom(Transform t)
        {
            m_Position = t.m_Position;
            m_Rotation = t.m_Rotation;
            m_Scale = t.m_Scale;
        }

        public Vector3 localPosition
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public Quaternion localRotation
        {
            get { return m_Rotation; }
            set { m_Rotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_Scale; }
            set { m_Scale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_Rotation.eulerAngles; }
            set { m_Rotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return m_Parent is null ? m_Position : m_Parent.TransformPoint(m_Position); }
            set { m_Position = m_Parent is null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent is null ? m_Rotation : m_Parent.rotation * m_Rotation; }
            set { m_Rotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return m_Parent is null ? m_Scale : Vector3.Scale(m_Parent.lossyScale, m_Scale); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_Position + m_Rotation * Vector3.Scale(m_Scale, p);
            return m_Parent is null ? v : m_Parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (!(m_Parent is null))
                p = m_Parent.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(m_Rotation) * (p - m_Position), m_Scale);
        }

        // A zero scale keeps the value (no infinities).
        internal static Vector3 Div(Vector3 a, Vector3 s)
        {
            return new Vector3(s.x == 0 ? a.x : a.x / s.x, s.y == 0 ? a.y : a.y / s.y, s.z == 0 ? a.z : a.z / s.z);
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent))
                return;
            for (Transform t = p; !(t is null); t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                    return;
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (!(m_Parent is null))
                m_Parent.children.Remove(this);
            m_Parent = p;
            if (!(p is null))
                p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                m_Scale = p is null ? scale : Div(scale, p.lossyScale);
            }
            gameObject.PropagateActive();
        }

        internal void Detach()
        {
            if (!(m_Parent is null))
                m_Parent.children.Remove(this);
            m_Parent = null;
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the List's ArgumentOutOfRangeException here, where
            // Unity throws a UnityException saying the child is out of bounds.
            return children[index];
        }

        // "a/b/c" below this transform, inactive children included.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t is null)
                    return null;
            }
            return t;
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here, while Unity reorders root objects within
            // their scene.
            if (m_Parent is null)
                return;
            List<Transform> list = m_Parent.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        internal RectTransform()
        {
        }

        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            if (t is RectTransform r)
                sizeDelta = r.sizeDelta;
        }

        // The local position's x and y (anchors are not modelled).
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        // Centred on the pivot: (-size/2, size).
        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }
    }
}
