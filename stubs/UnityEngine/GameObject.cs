// Stand-in for the Unity engine (UnityEngine): GameObject, its components, active state and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true;
        internal bool isAsset, dying;
        Transform m_Transform;

        /// <summary>
        /// Any string is accepted; Unity throws when a tag not defined in the Tag Manager is set.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        // Raised once when the object is destroyed (also through a parent or Engine.Clear).
        internal event Action Destroyed;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            components.Add(m_Transform);
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public bool activeSelf
        {
            get { return m_Active; }
        }

        // A registered prefab (asset) is never active in the hierarchy, as in Unity.
        public bool activeInHierarchy
        {
            get
            {
                Transform p = m_Transform.m_Parent;
                return m_Active && (p is null ? !isAsset : p.gameObject.activeInHierarchy);
            }
        }

        // Active ignoring the asset flag (what GetComponentInChildren looks at).
        bool ActiveChain
        {
            get
            {
                Transform p = m_Transform.m_Parent;
                return m_Active && (p is null || p.gameObject.ActiveChain);
            }
        }

        internal bool InScene
        {
            get
            {
                Transform t = m_Transform;
                while (!(t.m_Parent is null))
                    t = t.m_Parent;
                return !destroyed && !t.gameObject.isAsset;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value)
                return;
            m_Active = value;
            PropagateActive();
        }

        // Sends Awake/OnEnable/OnDisable below this object as its activity changed.
        internal void PropagateActive()
        {
            if (Engine.building || destroyed)
                return;
            foreach (Component c in components.ToArray())
                c.Refresh();
            foreach (Transform t in m_Transform.children.ToArray())
                t.gameObject.PropagateActive();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform))
                return m_Transform;
            if (type == typeof(RectTransform))
            {
                if (!(m_Transform is RectTransform))
                    ReplaceTransform(new RectTransform());
                return m_Transform;
            }
            // UI components need a RectTransform, as in Unity.
            if (typeof(UI.Graphic).IsAssignableFrom(type) || typeof(UI.Selectable).IsAssignableFrom(type))
                AddComponent(typeof(RectTransform));
            // An abstract or non-Component type throws here; Unity logs an error and returns null.
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            c.Refresh();
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
            Engine.Register(c);
        }

        // The one transform becomes a RectTransform, keeping its place, children and values.
        void ReplaceTransform(Transform n)
        {
            Transform old = m_Transform;
            n.CopyFrom(old);
            n.m_GameObject = this;
            n.m_Parent = old.m_Parent;
            if (!(n.m_Parent is null))
                n.m_Parent.children[n.m_Parent.children.IndexOf(old)] = n;
            foreach (Transform child in old.children)
            {
                child.m_Parent = n;
                n.children.Add(child);
            }
            old.children.Clear();
            components[0] = n;
            m_Transform = n;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                    return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                    list.Add(t);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        // Depth first, this object first.
        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !ActiveChain)
                return;
            foreach (Component c in components)
            {
                if (c is T t)
                    list.Add(t);
            }
            foreach (Transform child in m_Transform.children)
                child.gameObject.Collect(list, includeInactive);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // Calls the method (private included) on every script of this object; inactive objects get none.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed)
                        any |= Engine.Send(mb, methodName, value);
                }
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal void RaiseDestroyed()
        {
            Action a = Destroyed;
            Destroyed = null;
            try
            {
                a?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
