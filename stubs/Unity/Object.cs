// Stand-in for Unity's object model: Object, GameObject, Component, Transform, RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => a is null || b is null ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                var o = (T)original.MemberwiseClone();
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<Object, Object>();
            var g = CloneTree(src, map);
            foreach (var p in map)
                if (p.Key is Component c) CopyState(c, (Component)p.Value, map);
            g.name = src.name + "(Clone)";
            g.transform.Attach(parent);
            if (g.activeInHierarchy) PlayerLoop.Enable(g);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, false) { activeSelf = src.activeSelf };
            map[src] = g;
            foreach (var c in src.comps)
                map[c] = c is Transform ? g.transform : g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var ch in src.transform.children)
            {
                var t = CloneTree(ch.gameObject, map).transform;
                t._parent = g.transform;
                g.transform.children.Add(t);
            }
            return g;
        }

        // Game scripts get their public fields, engine components their whole state; references
        // into the copied hierarchy point at the copy.
        internal static void CopyState(object from, object to, Dictionary<Object, Object> map)
        {
            var engine = from.GetType().Assembly == typeof(Object).Assembly;
            // Private fields marked SerializeField are not copied for game scripts here, unlike
            // Unity, which copies them along with public fields.
            for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Transform) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (engine || f.IsPublic && !f.IsInitOnly)
                        f.SetValue(to, Map(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            if (from is Transform s)
            {
                var d = (Transform)to;
                d.localPosition = s.localPosition;
                d.localScale = s.localScale;
            }
        }

        static object Map(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case Delegate: return null;
                // An event becomes a new empty one, so listeners set up on the original are
                // dropped, unlike Unity, which copies an event's persistent listeners.
                case Events.UnityEventBase: return Activator.CreateInstance(v.GetType());
                case string: return v;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Map(arr.GetValue(i), map), i);
                    return arr;
                case IList l:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) nl.Add(Map(e, map));
                    return nl;
            }
            var ty = v.GetType();
            if (ty.IsValueType) return v;
            if (ty.Assembly == typeof(Object).Assembly)
            {
                var c = Activator.CreateInstance(ty, true);
                CopyState(v, c, map);
                return c;
            }
            return ty.IsSerializable ? v : null;
        }

        /// <summary>
        /// Destruction happens at once here, and destroying a Transform removes its whole object;
        /// Unity delays destruction until after the current Update loop and refuses to destroy a
        /// Transform.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g) PlayerLoop.Kill(g);
            else if (obj is Transform t) PlayerLoop.Kill(t.gameObject);
            else if (obj is Component c && !c.destroyed)
            {
                if (c is Behaviour b) b.Die();
                c.destroyed = true;
                c.gameObject.comps.Remove(c);
            }
            else if (obj is not null) obj.destroyed = true;
        }

        /// <summary>
        /// Does nothing here, whereas Unity keeps the object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// Inactive objects are searched too, unlike Unity, whose FindObjectOfType skips them by
        /// default.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object =>
            PlayerLoop.roots.ToArray().SelectMany(r => r.transform.Tree()).Select(t => t.gameObject.Has<T>()).FirstOrDefault(c => c != null);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool asset;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && !asset && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        internal GameObject(string name, bool root)
        {
            this.name = name;
            // Every object gets a RectTransform here, unlike Unity, where only UI objects do.
            transform = new RectTransform();
            Attach(transform);
            if (root) PlayerLoop.roots.Add(this);
        }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            if (c is Behaviour b) PlayerLoop.Register(b);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type t)
        {
            var c = Attach((Component)Activator.CreateInstance(t, true));
            if (c is Behaviour b && activeInHierarchy) b.Activate();
            return c;
        }

        internal T Has<T>() where T : class => comps.OfType<T>().FirstOrDefault();

        // Engine components the scene would carry are added on demand; the game's own scripts only when attached.
        public T GetComponent<T>()
        {
            foreach (var c in comps)
                if (c is T t) return t;
            var ty = typeof(T);
            if (ty.Assembly == typeof(Object).Assembly && typeof(Component).IsAssignableFrom(ty) && !ty.IsAbstract && ty != typeof(MonoBehaviour) && ty != typeof(Behaviour))
                return (T)(object)AddComponent(ty);
            return default;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var was = activeInHierarchy;
            activeSelf = value;
            PlayerLoop.Changed(this, was);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        /// <summary>
        /// Inactive children are included, unlike Unity's default, which leaves them out.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => go.comps.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent => _parent;
        public int childCount => children.Count;

        /// <summary>
        /// Only parent positions add up here; parent rotation and scale are ignored, unlike Unity.
        /// </summary>
        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent is null ? value : value - _parent.position;
        }

        public Transform GetChild(int index) =>
            index >= 0 && index < children.Count ? children[index] : throw new UnityException("Transform child out of bounds");

        // A missing child is created blank: it stands for prefab content the project does not hold.
        public Transform Find(string n) => PlayerLoop.Resolve(this, n, true);

        /// <summary>
        /// The local position is kept, so the world position may jump, unlike Unity's SetParent,
        /// which by default keeps the world position.
        /// </summary>
        public void SetParent(Transform p)
        {
            var was = gameObject.activeInHierarchy;
            Attach(p);
            PlayerLoop.Changed(gameObject, was);
        }

        internal void Attach(Transform p)
        {
            if (_parent is null) PlayerLoop.roots.Remove(gameObject);
            else _parent.children.Remove(this);
            _parent = p;
            if (p is not null) p.children.Add(this);
            else if (!gameObject.asset) PlayerLoop.roots.Add(gameObject);
        }

        public void SetAsFirstSibling() => Move(0);
        public void SetAsLastSibling() => Move(int.MaxValue);
        public int GetSiblingIndex() => _parent is null ? PlayerLoop.roots.IndexOf(gameObject) : _parent.children.IndexOf(this);

        void Move(int i)
        {
            if (_parent is null) return;
            _parent.children.Remove(this);
            _parent.children.Insert(Math.Min(i, _parent.children.Count), this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToArray().SelectMany(c => c.Tree()));
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        /// <summary>
        /// Size comes from sizeDelta alone and ignores the anchors, unlike Unity, where stretched
        /// anchors add the parent's size span.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
