// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour.
// A plain replacement written from the game's calls so its scripts run without Unity; the
// messages follow Unity's rules as listed in DESIGN.md. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && this == null; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { if (obj) Host.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            // The object is marked even when it has a parent, unlike Unity, where
            // DontDestroyOnLoad works only on root objects and warns otherwise.
            go.persistent = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(null, map);
            copy.name = source.name + "(Clone)";
            foreach (Component comp in map.Values.OfType<Component>())
                foreach (var f in comp.GetType().GetFields(Host.AllFields))
                    if (f.GetValue(comp) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(comp, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Forcing the copy inactive and then active makes every clone active and wakes it,
            // even when the original was inactive, unlike Unity, which gives the clone the
            // original's active state.
            copy.activeSelf = false;
            copy.SetActive(true);
            return (T)map[original];
        }

        public static T FindObjectOfType<T>()
        {
            foreach (GameObject go in Host.objects.ToList())
                if (go.activeInHierarchy && !go.destroyed)
                    foreach (Component c in go.components)
                        if (c is T t) return t;
            return default;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool persistent;
        public bool activeSelf { get; internal set; } = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Host.objects.Add(this);
            // Only Transform or RectTransform is added, and every other type passed in components
            // is ignored, unlike Unity, which adds each listed component.
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b)
            {
                Host.behaviours.Add(b);
                if (!Host.loading && activeInHierarchy) Host.Wake(b);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public void SetActive(bool value)
        {
            if (activeSelf == value || destroyed) return;
            bool before = activeInHierarchy;
            activeSelf = value;
            if (Host.loading || before == activeInHierarchy) return;
            if (value) Host.WakeTree(this); else Host.RefreshTree(this);
        }

        public static GameObject Find(string name)
        {
            // Only the whole name is matched, unlike Unity, which treats a name containing '/' as
            // a path through the hierarchy.
            return Host.objects.FirstOrDefault(go => !go.destroyed && go.name == name && go.activeInHierarchy);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            int received = 0;
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
                if (Host.Call(m, methodName, value)) received++;
            if (received == 0) MonoBehaviour.print("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.CopyPose(transform);
            copy.transform.Attach(parent);
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component cc = c.Clone();
                cc.gameObject = copy;
                copy.components.Add(cc);
                if (cc is Behaviour b) Host.behaviours.Add(b);
                map[c] = cc;
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.CloneTree(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>The first T on this object or the nearest parent that has one.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t; t = t.parent) if (t.gameObject.GetComponent<T>() is T c) return c;
            return default;
        }
        /// <summary>
        /// MemberwiseClone leaves list and array fields shared with the original, unlike Unity's
        /// Instantiate, which gives the copy its own copies of serialized lists and arrays.
        /// </summary>
        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started, onEnabled;

        public bool enabled
        {
            get { return _enabled; }
            set { if (_enabled == value) return; _enabled = value; if (awoken) Host.Refresh(this); }
        }

        public bool isActiveAndEnabled { get { return _enabled && !destroyed && gameObject.activeInHierarchy; } }

        internal override Component Clone()
        {
            var b = (Behaviour)base.Clone();
            b.awoken = b.started = b.onEnabled = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Console.WriteLine(message); }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Pending { Target = this, Method = methodName, Due = Host.time + time });
        }

        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(p => p.Target == this && p.Method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { Owner = this, Routine = routine, Frame = Host.frame };
            if (routine.MoveNext()) Host.coroutines.Add(co);
            return co;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal int Frame;
    }
}
