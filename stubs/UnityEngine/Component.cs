// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour with their life cycle.
using System.Collections;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool awoken, live;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
        }

        internal virtual bool IsOn
        {
            get { return true; }
        }

        // Built-in components react here to becoming live (active and enabled) or not.
        internal virtual void LiveChanged(bool on)
        {
        }

        internal virtual void Frame(float dt)
        {
        }

        // Awake when first active, then OnEnable/OnDisable as it becomes live or not; coroutines stop
        // when the object goes inactive.
        internal void Refresh()
        {
            if (Engine.building || destroyed || m_GameObject is null)
                return;
            MonoBehaviour mb = this as MonoBehaviour;
            bool active = m_GameObject.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                if (!(mb is null))
                    Engine.Send(mb, "Awake");
                if (destroyed)
                    return;
                active = m_GameObject.activeInHierarchy;
            }
            if (!active && !(mb is null))
                Engine.StopCoroutines(mb);
            bool on = active && awoken && IsOn;
            if (on == live)
                return;
            live = on;
            if (!(mb is null))
                Engine.Send(mb, on ? "OnEnable" : "OnDisable");
            if (live == on)
                LiveChanged(on);
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            m_GameObject.SendMessage(methodName, null, options);
        }
    }

    public partial class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                Refresh();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_GameObject.activeInHierarchy; }
        }

        internal override bool IsOn
        {
            get { return m_Enabled; }
        }
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }
    }
}
