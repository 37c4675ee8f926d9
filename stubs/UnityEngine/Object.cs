// Stand-in for the Unity engine (this machine has no Unity): objects, GameObjects, components
// and the messages that Unity sends them. Only what the launcher and the Player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        public string name { get; set; } = "";
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go)
                go.DestroyNow();
            else if (obj is Component c && c != null)
                c.DestroyNow();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            // Only components are gathered, so FindObjectsOfType<GameObject>() is always empty
            // here, while Unity returns the active GameObjects.
            foreach (GameObject go in Host.gameObjects.ToArray())
                if (go.activeInHierarchy)
                    found.AddRange(go.components.OfType<T>());
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Host.gameObjects.Add(this);
            // Unity gives a new GameObject a plain Transform; this stub gives every one a
            // RectTransform.
            components.Add(new RectTransform { gameObject = this });
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            // No OnEnable or OnDisable is sent here, unlike Unity on activation and deactivation.
            foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
                if (!value)
                    mb.StopAllCoroutines();
                else if (mb.gameObject.activeInHierarchy)
                    mb.AwakeOnce();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            // Unity's serializer creates every serialized UnityEvent of a new component.
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy)
                mb.AwakeOnce();
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are searched too, whereas Unity's overload without includeInactive
        /// skips inactive GameObjects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            components.Where(c => !c.destroyed).OfType<T>().Concat(transform.children.ToArray().SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();

        internal void DestroyNow()
        {
            if (destroyed)
                return;
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray())
                c.DestroyNow();
            destroyed = true;
            transform.parent = null;
            Host.gameObjects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>().ToArray())
                received |= mb.Message(methodName);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal virtual void DestroyNow()
        {
            if (destroyed)
                return;
            if (this is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                if (mb.awoken)
                    mb.Message("OnDestroy");
            }
            destroyed = true;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag: setting it sends no OnEnable or OnDisable, which Unity does.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal void AwakeOnce()
        {
            if (awoken)
                return;
            awoken = true;
            Message("Awake");
        }

        /// <summary>Calls a message method of this behaviour, as Unity does; an exception is logged.</summary>
        internal bool Message(string method, params object[] args)
        {
            MethodInfo m = null;
            for (Type t = GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
            if (m == null)
                return false;
            try
            {
                // The return value is dropped, so an IEnumerator Start never runs its body, while
                // Unity runs it as a coroutine.
                m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
            }
            return true;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Starts even on an inactive GameObject, where Unity logs an error and starts nothing.
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines)
                co.stopped = true;
            coroutines.Clear();
        }
    }
}
