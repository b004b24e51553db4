// Stand-in for the Unity engine (UnityEngine.UI): Selectable, Button, Toggle, ToggleGroup and InputField.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        [SerializeField] protected bool m_Interactable = true;

        /// <summary>
        /// The setter only stores the flag; Unity's setter also updates the visual transition
        /// state.
        /// </summary>
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        // Whether a click reaches it: enabled, active in the hierarchy and interactable.
        internal bool IsClickable()
        {
            return enabled && gameObject.activeInHierarchy && m_Interactable;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        private readonly ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] protected bool m_IsOn;
        [SerializeField] private ToggleGroup m_Group;
        private readonly ToggleEvent m_OnValueChanged = new ToggleEvent();

        // A copied toggle joins the group its serialized reference names.
        void OnEnable()
        {
            group = m_Group;
        }

        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                    m_Group.toggles.Remove(this);
                m_Group = value;
                if (m_Group != null && !m_Group.toggles.Contains(this))
                    m_Group.toggles.Add(this);
            }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            // Unlike Unity, which applies the group rule only while the group and toggle are
            // active and enabled, this stub applies it whenever a group is set.
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                if (m_Group != null)
                {
                    // The last toggle on stays on unless the group allows all off (still calling back, as Unity does).
                    if (!m_IsOn && !m_Group.allowSwitchOff && !m_Group.AnyTogglesOn())
                        m_IsOn = true;
                    if (m_IsOn)
                        m_Group.NotifyToggleOn(this);
                }
                m_OnValueChanged.Invoke(m_IsOn);
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        [SerializeField] protected bool m_AllowSwitchOff;
        internal readonly List<Toggle> toggles = new List<Toggle>();

        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

        public bool AnyTogglesOn()
        {
            return toggles.Exists(t => t.isOn);
        }

        internal void NotifyToggleOn(Toggle on)
        {
            foreach (Toggle t in toggles.ToArray())
                if (t != on && t.isOn)
                    t.isOn = false;
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] protected string m_Text = "";

        /// <summary>
        /// This property is read-only here; Unity's InputField.text can also be set.
        /// </summary>
        public string text { get { return m_Text; } }
    }
}
