// Stand-in for the Unity engine (UnityEngine): the host's pointer input, Engine.Click and Engine.Drag.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Engine
    {
        // A Button's onClick, else a Toggle turned on, else the pointer click (or down and up) handlers.
        // Returns false when nothing took the click.
        public static bool Click(GameObject target)
        {
            Input.Release();
            if (target == null || !target.activeInHierarchy)
                return false;
            Button button = target.GetComponent<Button>();
            if (button != null)
            {
                if (!button.IsClickable())
                    return false;
                button.onClick.Invoke();
                return true;
            }
            Toggle toggle = target.GetComponent<Toggle>();
            if (toggle != null)
            {
                if (!toggle.IsClickable())
                    return false;
                // A click always leaves the toggle on, so clicking a toggle that is already on
                // changes nothing. A Unity click flips it off unless a ToggleGroup forbids that.
                toggle.isOn = true;
                return true;
            }
            Vector2 pos = target.transform.position;
            PointerEventData data = new PointerEventData
            {
                position = pos,
                pointerCurrentRaycast = new RaycastResult { gameObject = target },
                pointerEnter = target
            };
            // Handlers are looked up only on the target itself. Unity's event system walks up the
            // parents to the first object that handles the event. A click handler here also gets
            // no pointer down or up first.
            List<IPointerClickHandler> clicks = Handlers<IPointerClickHandler>(target);
            if (clicks.Count > 0)
            {
                foreach (IPointerClickHandler h in clicks)
                    h.OnPointerClick(data);
                return true;
            }
            List<IPointerDownHandler> downs = Handlers<IPointerDownHandler>(target);
            List<IPointerUpHandler> ups = Handlers<IPointerUpHandler>(target);
            foreach (IPointerDownHandler h in downs)
                h.OnPointerDown(data);
            foreach (IPointerUpHandler h in ups)
                h.OnPointerUp(data);
            return downs.Count + ups.Count > 0;
        }

        // Begin drag, drag, end drag, with the pointer over `to`.
        public static bool Drag(GameObject from, GameObject to)
        {
            Input.Release();
            if (from == null || to == null || !from.activeInHierarchy)
                return false;
            PointerEventData data = new PointerEventData
            {
                position = to.transform.position,
                pointerCurrentRaycast = new RaycastResult { gameObject = to },
                pointerEnter = to
            };
            List<IBeginDragHandler> begins = Handlers<IBeginDragHandler>(from);
            foreach (IBeginDragHandler h in begins)
                h.OnBeginDrag(data);
            foreach (IDragHandler h in Handlers<IDragHandler>(from))
                h.OnDrag(data);
            foreach (IEndDragHandler h in Handlers<IEndDragHandler>(from))
                h.OnEndDrag(data);
            return begins.Count > 0;
        }

        // The enabled components of the object that implement T.
        private static List<T> Handlers<T>(GameObject go) where T : class
        {
            List<T> list = new List<T>();
            foreach (Component c in go.GetComponents<Component>())
            {
                Behaviour b = c as Behaviour;
                if (c is T h && (b == null || b.enabled))
                    list.Add(h);
            }
            return list;
        }
    }
}
