// Stand-in for UnityEngine (Unity's engine API): script messages found by reflection, coroutines, invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledState;

        public bool isActiveAndEnabled => enabledState;

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                PlayerLoop.behaviours.Add(this);
                Send("Awake");
            }
            if (enabled && !enabledState && !isDestroyed && go.activeInHierarchy)
            {
                enabledState = true;
                Send("OnEnable");
            }
        }

        internal void Deactivate(bool stopCoroutines)
        {
            if (stopCoroutines)
            {
                StopAllCoroutines();
            }
            if (enabledState)
            {
                enabledState = false;
                Send("OnDisable");
            }
        }

        internal void SendDestroy()
        {
            Deactivate(true);
            if (awoken)
            {
                Send("OnDestroy");
            }
            PlayerLoop.behaviours.Remove(this);
            PlayerLoop.invokes.RemoveAll(i => i.owner == this);
        }

        internal void Send(string message, object arg = null) => Messages.Send(this, message, arg);

        /// <summary>
        /// No check is made that the GameObject is active. Unity logs an error and starts no
        /// coroutine when the GameObject is inactive, but this stub runs the first step at once
        /// either way.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            PlayerLoop.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(Coroutine routine) => routine?.Stop();

        public void StopAllCoroutines() => PlayerLoop.coroutines.FindAll(c => c.owner == this).ForEach(c => c.Stop());

        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, time = Time.time + time });

        public void CancelInvoke(string methodName) => PlayerLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            ScriptableObject so = Create(typeof(T));
            so.Enable(true);
            return (T)so;
        }

        internal static ScriptableObject Create(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serialization.Normalize(so);
            return so;
        }

        internal void Enable(bool live)
        {
            if (live)
            {
                PlayerLoop.scriptableObjects.Add(this);
            }
            Messages.Send(this, "Awake", null);
            Messages.Send(this, "OnEnable", null);
        }

        internal override void DestroyNow()
        {
            Messages.Send(this, "OnDisable", null);
            Messages.Send(this, "OnDestroy", null);
            PlayerLoop.scriptableObjects.Remove(this);
            isDestroyed = true;
        }
    }

    static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (cache.TryGetValue((type, name, args), out MethodInfo m))
            {
                return m;
            }
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == name && mi.GetParameters().Length <= args)
                    {
                        m = mi;
                        break;
                    }
                }
            }
            return cache[(type, name, args)] = m;
        }

        internal static void Send(Object target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, 1);
            if (m != null)
            {
                Call(target, m, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
        }

        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
