// Stand-in for StrangeIoC's signals: typed listeners, then the commands bound to the signal.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();
        internal readonly List<Action<object[]>> commandListeners = new List<Action<object[]>>();

        internal abstract Type[] Types { get; }

        protected void Dispatch(object[] args, Action<Delegate> invoke)
        {
            foreach (Delegate listener in listeners.ToArray())
            {
                invoke(listener);
            }
            foreach (Action<object[]> commandListener in commandListeners.ToArray())
            {
                commandListener(args);
            }
        }
    }

    /// <summary>
    /// Only signals with zero or one argument exist here, and AddOnce is missing; StrangeIoC has
    /// both.
    /// </summary>
    public class Signal : BaseSignal
    {
        internal override Type[] Types => Type.EmptyTypes;

        public void AddListener(Action callback) => listeners.Add(callback);

        public void RemoveListener(Action callback) => listeners.Remove(callback);

        public void Dispatch() => Dispatch(Array.Empty<object>(), l => ((Action)l)());
    }

    public class Signal<T> : BaseSignal
    {
        internal override Type[] Types => new[] { typeof(T) };

        public void AddListener(Action<T> callback) => listeners.Add(callback);

        public void RemoveListener(Action<T> callback) => listeners.Remove(callback);

        public void Dispatch(T arg) => Dispatch(new object[] { arg }, l => ((Action<T>)l)(arg));
    }
}
