// Stand-in for the Unity engine (UnityEngine): Object, the base of engine objects, with Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        string m_Name = "";

        public string name
        {
            get { return this is Component c && c.gameObject is GameObject g ? g.name : m_Name; }
            set
            {
                if (this is Component c && c.gameObject is GameObject g)
                    g.name = value;
                else
                    m_Name = value;
            }
        }

        /// <summary>
        /// Only the same reference is equal here, so a destroyed object's Equals(null) is false,
        /// while Unity's Equals treats a destroyed object as equal to null, as its == operator
        /// does.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // A destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        // Inside a frame the object goes at the end of the frame; between frames at once.
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
                return;
            if (Engine.inStep)
                Engine.destroyQueue.Add(obj);
            else
                Engine.DestroyNow(obj);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            return Clone(original, parent, instantiateInWorldSpace);
        }

        static T Clone<T>(T original, Transform parent, bool worldSpace) where T : Object
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(src, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, (Component)pair.Value, map);
            }
            root.name = src.name + "(Clone)";
            Transform rt = root.transform, st = src.transform;
            if (parent is null || worldSpace)
            {
                rt.position = st.position;
                rt.rotation = st.rotation;
            }
            if (!(parent is null))
            {
                if (worldSpace)
                    rt.localScale = st.lossyScale;
                rt.SetParent(parent, worldSpace);
            }
            root.PropagateActive();
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        // New objects and components (constructors and field initializers run), no messages yet.
        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_Active = src.m_Active;
            go.transform.CopyFrom(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform)
                    continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b)
                    ((Behaviour)n).m_Enabled = b.m_Enabled;
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject g = CopyTree(child.gameObject, map);
                g.transform.m_Parent = go.transform;
                go.transform.children.Add(g.transform);
            }
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // Public and [SerializeField] instance fields, as Unity serializes them (not delegates or dictionaries).
        static List<FieldInfo> SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out List<FieldInfo> list))
                return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                        continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(IDictionary).IsAssignableFrom(f.FieldType))
                        continue;
                    list.Add(f);
                }
            }
            fieldCache[type] = list;
            return list;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            return v is Object o && map.TryGetValue(o, out Object m) ? m : v;
        }

        /// <summary>
        /// Only Object references are remapped into the clone. Any other reference, such as an
        /// instance of a [Serializable] class, ends up shared between the original and the copy,
        /// where Unity gives the clone its own deep copy. Arrays of rank 2 or more are also kept as
        /// the same instance.
        /// </summary>
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Array a && a.Rank == 1)
            {
                Array b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++)
                    b.SetValue(Remap(b.GetValue(i), map), i);
                return b;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList l = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list)
                    l.Add(Remap(e, map));
                return l;
            }
            return Remap(v, map);
        }
    }
}
