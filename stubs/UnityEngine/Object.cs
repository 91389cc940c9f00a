// Stand-in for UnityEngine (Unity's engine API): objects, components and their lifecycle, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool isDestroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public override bool Equals(object other) => other is Object o ? this == o : other == null && isDestroyed;

        public override int GetHashCode() => id;

        static bool IsNull(Object o) => o is null || o.isDestroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent);

        /// <summary>
        /// worldPositionStays is ignored: the clone keeps local values, as if false; Unity with
        /// true keeps the world position.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Instantiate(original, parent);

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                PlayerLoop.ScheduleDestroy(obj);
            }
        }

        internal virtual void DestroyNow()
        {
            isDestroyed = true;
        }

        /// <summary>
        /// A child target moves its whole root here; Unity only accepts root objects and warns
        /// otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.SetScene(SceneManager.DontDestroyScene);
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindAll(typeof(T)).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => FindAll(typeof(T)).Cast<T>().ToArray();

        static IEnumerable<Object> FindAll(Type type)
        {
            List<GameObject> active = PlayerLoop.gameObjects.Where(g => !g.isDestroyed && g.activeInHierarchy).ToList();
            if (type == typeof(GameObject))
            {
                return active;
            }
            return active.SelectMany(g => g.components).Where(c => !c.isDestroyed && type.IsInstanceOfType(c)).ToList<Object>();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal SceneData sceneData;
        bool active = true;

        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted; Unity throws when the tag is not defined in the project's tag
        /// list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            if (live)
            {
                sceneData = SceneManager.TargetScene;
                PlayerLoop.gameObjects.Add(this);
            }
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !isDestroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsLive => sceneData != null && !isDestroyed;

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (IsLive && was != activeInHierarchy)
            {
                PropagateActive(value);
            }
        }

        internal void PropagateActive(bool value)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.isDestroyed)
                {
                    if (value)
                    {
                        mb.Activate();
                    }
                    else
                    {
                        mb.Deactivate(true);
                    }
                }
                else if (value)
                {
                    c.Activated();
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.active)
                {
                    child.gameObject.PropagateActive(value);
                }
            }
        }

        internal void SetScene(SceneData data)
        {
            sceneData = data;
            foreach (Transform child in transform.children)
            {
                child.gameObject.SetScene(data);
            }
        }

        /// <summary>
        /// A plain string comparison; Unity logs an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!req.m_Type0.IsAbstract && GetComponent(req.m_Type0) == null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            if (type == typeof(RectTransform))
            {
                components[0] = new RectTransform { gameObject = this };
                return transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            Serialization.Normalize(c);
            components.Add(c);
            if (IsLive && activeInHierarchy)
            {
                if (c is MonoBehaviour mb)
                {
                    mb.Activate();
                }
                else
                {
                    c.Activated();
                }
            }
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.isDestroyed && type.IsInstanceOfType(c));

        public T[] GetComponents<T>() => components.Where(c => !c.isDestroyed && c is T).Cast<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            list.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children)
            {
                child.gameObject.CollectInChildren(list, includeInactive);
            }
        }

        /// <summary>
        /// Walks every parent, active or not; Unity's default search skips components on inactive
        /// GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.GetComponent<T>() is T c && c != null)
                {
                    return c;
                }
            }
            return default;
        }

        /// <summary>
        /// No message is logged when nothing receives the call; Unity's default RequireReceiver
        /// option logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            Physics2D.Contact(this, methodName, value);
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
            {
                mb.Send(methodName, value);
            }
        }

        internal override void DestroyNow()
        {
            if (sceneData != null)
            {
                SendDestroy();
            }
            MarkDestroyed();
            transform.SetParent(null, false);
        }

        void SendDestroy()
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.isDestroyed)
                {
                    mb.SendDestroy();
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.SendDestroy();
            }
        }

        void MarkDestroyed()
        {
            isDestroyed = true;
            PlayerLoop.gameObjects.Remove(this);
            foreach (Component c in components)
            {
                c.isDestroyed = true;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.MarkDestroyed();
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get => go; internal set => go = value; }
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }

        public bool CompareTag(string value) => go.tag == value;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);

        internal virtual void Activated()
        {
        }

        internal override void DestroyNow()
        {
            if (this is MonoBehaviour mb && go.IsLive)
            {
                mb.SendDestroy();
            }
            go.components.Remove(this);
            isDestroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                if (this is MonoBehaviour mb && go.IsLive && go.activeInHierarchy && mb.awoken)
                {
                    if (value)
                    {
                        mb.Activate();
                    }
                    else
                    {
                        mb.Deactivate(false);
                    }
                }
            }
        }
    }
}
