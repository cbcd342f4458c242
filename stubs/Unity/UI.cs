// Stand-in for Unity's UnityEngine.Events, UnityEngine.EventSystems and UnityEngine.UI.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();
        public void RemoveAllListeners() => calls.Clear();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction a in calls.ToArray()) a();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in calls.ToArray()) a(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select,
        Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() => gameObject.activeInHierarchy && enabled;
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers { get; set; } = new List<Entry>();

        internal bool Fire(EventTriggerType type, BaseEventData data)
        {
            var hit = triggers.Where(e => e.eventID == type).ToArray();
            foreach (var e in hit) e.callback.Invoke(data);
            return hit.Length > 0;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
        /// <summary>
        /// Does nothing here, unlike Unity, which resizes the RectTransform to the sprite's native
        /// pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        internal bool Usable => IsActive() && interactable;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }
        internal readonly List<Toggle> members = new List<Toggle>();
    }

    // A toggle belongs to its group, or else to a ToggleGroup on its parent, as the scenes set it up.
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        ToggleGroup _group;
        bool on;

        public ToggleGroup group
        {
            get => _group;
            set
            {
                _group?.members.Remove(this);
                _group = value;
                value?.members.Add(this);
            }
        }

        public bool isOn { get => on; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        ToggleGroup Group => _group ?? transform.parent?.gameObject.Has<ToggleGroup>();

        IEnumerable<Toggle> Peers(ToggleGroup g) =>
            g.members.Concat(g.transform.children.Select(c => c.gameObject.Has<Toggle>())).Where(t => t != null && t != this && t.Group == g).Distinct();

        void Set(bool value, bool notify)
        {
            if (on == value) return;
            on = value;
            var g = Group;
            if (g != null && g.IsActive() && IsActive() && (on || !g.allowSwitchOff && !Peers(g).Any(t => t.on)))
            {
                on = true;
                foreach (var t in Peers(g).ToArray())
                    if (t.on) t.Set(false, notify);
            }
            if (notify) onValueChanged.Invoke(on);
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        string t = "";
        Graphic ph;

        public string text
        {
            get => t;
            set
            {
                value ??= "";
                if (t == value) return;
                t = value;
                onValueChanged.Invoke(t);
            }
        }

        /// <summary>
        /// When left unassigned, this stub finds the Text on a child named Placeholder, unlike
        /// Unity, where an unassigned placeholder stays null.
        /// </summary>
        public Graphic placeholder { get => ph ??= transform.Find("Placeholder").GetComponent<Text>(); set => ph = value; }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        float v;

        public float value
        {
            get => v;
            set
            {
                var n = Math.Max(minValue, Math.Min(maxValue, value));
                if (n == v) return;
                v = n;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }

        public class OptionData
        {
            public string text { get; set; }
            public Sprite image { get; set; }
        }

        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        int v;

        public int value
        {
            get => v;
            set
            {
                var n = Math.Max(0, Math.Min(options.Count - 1, value));
                if (n == v) return;
                v = n;
                onValueChanged.Invoke(v);
            }
        }

        public void AddOptions(List<OptionData> options) => this.options.AddRange(options);
        public void ClearOptions() => options.Clear();
    }

    public class Scrollbar : Selectable
    {
        RectTransform h;
        /// <summary>
        /// When unassigned, the handle is looked up at Sliding Area/Handle here, while Unity leaves
        /// it null.
        /// </summary>
        public RectTransform handleRect { get => h ??= (RectTransform)transform.Find("Sliding Area/Handle"); set => h = value; }
        public float size { get; set; } = 0.2f;
        /// <summary>
        /// Stored as given, with no clamping to 0..1 and no change event, unlike Unity's Scrollbar,
        /// which does both.
        /// </summary>
        public float value { get; set; }
    }

    public class ScrollRect : UIBehaviour
    {
        RectTransform c;
        /// <summary>
        /// When unassigned, content is looked up at Viewport/Content here, while Unity leaves it
        /// null.
        /// </summary>
        public RectTransform content { get => c ??= (RectTransform)transform.Find("Viewport/Content"); set => c = value; }
        /// <summary>
        /// Both positions are plain stored numbers here: setting them moves no content, unlike
        /// Unity, where they are computed from and applied to the content's position.
        /// </summary>
        public float verticalNormalizedPosition { get; set; }
        public float horizontalNormalizedPosition { get; set; }
    }
}
