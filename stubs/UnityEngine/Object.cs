// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform): Unity's null, deferred Destroy, Instantiate cloning with references inside
// the clone remapped, the transform hierarchy, activation with Awake, SendMessage, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        string m_name;
        internal bool destroyed;
        public virtual string name { get => m_name; set => m_name = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object u ? this == u : o is null && this == null;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).dontDestroy = true;

        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Anything that is neither a GameObject nor a Component, such as a Material, fails
            // this cast and throws, unlike Unity, which clones any Object.
            var root = Clone((original as Component)?.gameObject ?? (GameObject)(Object)original, null, map);
            root.name = original.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
                c.Remap(map);
            Engine.Activate(root);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The clone is activated, and its Awake has already run, before it is moved, unlike
            // Unity, where Awake already sees the given position and rotation.
            T clone = Instantiate(original);
            Transform t = (clone as Component)?.transform ?? ((GameObject)(Object)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, active = src.active };
            map[src] = go;
            go.components.Clear();
            foreach (var c in src.components)
            {
                var copy = c.CloneFor(go);
                go.components.Add(copy);
                map[c] = copy;
            }
            go.transform = (Transform)map[src.transform];
            go.transform.children = new List<Transform>();
            go.transform.m_parent = parent;
            parent?.children.Add(go.transform);
            foreach (var child in src.transform.children)
                Clone(child.gameObject, go.transform, map);
            return go;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, dontDestroy;
        /// <summary>A prefab is an asset, not in the scene: it never runs, collides or shows.</summary>
        public bool isPrefab;
        public Transform transform;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            transform.transform = transform;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (var t in types.Where(t => t != typeof(RectTransform)))
                AddComponent(t);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.m_parent is null ? !isPrefab : transform.m_parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Neither OnEnable nor OnDisable is ever sent, unlike Unity, which sends them when an
        /// object is activated or deactivated.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was && !activeInHierarchy)
                foreach (var b in Engine.Behaviours(this)) b.StopAllCoroutines();
            if (!was && activeInHierarchy) Engine.Activate(this);
        }

        public T GetComponent<T>() where T : class => components.FirstOrDefault(c => c is T) as T;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.transform = transform;
            components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy) Engine.Awake(m);
            return c;
        }

        /// <summary>Calls the method of that name on every MonoBehaviour here, private ones included.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no behaviour handles does nothing, unlike Unity's default, which logs
            // an error that there is no receiver.
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                Engine.Send(b, methodName, value);
        }

        /// <summary>
        /// Only an exact object name matches, unlike Unity, which also takes a path such as "a/b".
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        internal virtual Component CloneFor(GameObject go)
        {
            // MemberwiseClone copies every field, private unserialized ones included, unlike
            // Unity, which copies only serialized fields and leaves the others at their initial
            // values.
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }

        /// <summary>Points the clone's references to the original's parts at the clone's parts.</summary>
        internal void Remap(Dictionary<Object, Object> map)
        {
            transform = gameObject.transform;
            for (var type = GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(this);
                    if (v is Object o && map.TryGetValue(o, out var to))
                        f.SetValue(this, to);
                    else if (v is Object[] arr && arr.Any(e => e is not null && map.ContainsKey(e)))
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] is not null && map.TryGetValue(copy[i], out var e)) copy[i] = e;
                        f.SetValue(this, copy);
                    }
                    else if (v is UnityEvent ev)
                        f.SetValue(this, ev.Copy());
                }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component CloneFor(GameObject go)
        {
            var c = (MonoBehaviour)base.CloneFor(go);
            c.awoken = c.started = false;
            return c;
        }

        internal void Call(string method, object value = null)
        {
            MethodInfo m = Engine.Method(GetType(), method);
            if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            // This also runs on an inactive object, unlike Unity, which refuses with an error.
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == (object)this)) c.done = true;
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // The parent's rotation and scale are ignored, and rotation below is local only,
            // unlike Unity's world position and world rotation.
            get => m_parent is null ? localPosition : m_parent.position + localPosition;
            set => localPosition = m_parent is null ? value : value - m_parent.position;
        }
        public Quaternion rotation { get => Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); set => eulerAngles = value.eulerAngles; }
        public Transform parent { get => m_parent; set => SetParent(value); }
        public int childCount => children.Count;

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            m_parent?.children.Remove(this);
            m_parent = p;
            p?.children.Add(this);
            position = world;
        }

        /// <summary>
        /// Only a direct child's exact name matches, unlike Unity, which also takes a path such as
        /// "a/b".
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        /// <summary>
        /// The move ignores the object's own rotation, unlike Unity's default Space.Self.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += translation;
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done, endOfFrame, realtime;
        internal float resumeAt;
        internal int frame;

        internal void Step()
        {
            frame = Time.frameCount;
            endOfFrame = false;
            resumeAt = 0;
            if (done || owner == null || !routine.MoveNext()) { done = true; return; }
            // Any other yielded value, such as a nested Coroutine or an AsyncOperation, waits one
            // frame only, unlike Unity, which waits until it finishes.
            switch (routine.Current)
            {
                case WaitForSeconds w: realtime = false; resumeAt = Time.time + w.seconds; break;
                case WaitForSecondsRealtime w: realtime = true; resumeAt = Time.unscaledTime + w.seconds; break;
                case WaitForEndOfFrame: endOfFrame = true; break;
            }
        }
    }

    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
    public class WaitForEndOfFrame { }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
