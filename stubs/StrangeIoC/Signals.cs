// Stand-in for StrangeIoC's signals: typed listeners (kept unique, once or always), then the commands bound to the signal.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        private readonly List<KeyValuePair<Delegate, bool>> listeners = new List<KeyValuePair<Delegate, bool>>();
        internal readonly List<Action<object[]>> commandListeners = new List<Action<object[]>>();

        internal abstract Type[] Types { get; }

        protected void Add(Delegate listener, bool once)
        {
            if (!listeners.Exists(l => l.Key.Equals(listener)))
            {
                listeners.Add(new KeyValuePair<Delegate, bool>(listener, once));
            }
        }

        protected void Remove(Delegate listener) => listeners.RemoveAll(l => l.Key.Equals(listener));

        protected void Dispatch(object[] args, Action<Delegate> invoke)
        {
            foreach (KeyValuePair<Delegate, bool> listener in listeners.ToArray())
            {
                if (listener.Value)
                {
                    listeners.Remove(listener);
                }
                invoke(listener.Key);
            }
            foreach (Action<object[]> commandListener in commandListeners.ToArray())
            {
                commandListener(args);
            }
        }
    }

    public class Signal : BaseSignal
    {
        internal override Type[] Types => Type.EmptyTypes;

        public void AddListener(Action callback) => Add(callback, false);

        public void AddOnce(Action callback) => Add(callback, true);

        public void RemoveListener(Action callback) => Remove(callback);

        public void Dispatch() => Dispatch(Array.Empty<object>(), l => ((Action)l)());
    }

    public class Signal<T> : BaseSignal
    {
        internal override Type[] Types => new[] { typeof(T) };

        public void AddListener(Action<T> callback) => Add(callback, false);

        public void AddOnce(Action<T> callback) => Add(callback, true);

        public void RemoveListener(Action<T> callback) => Remove(callback);

        public void Dispatch(T arg) => Dispatch(new object[] { arg }, l => ((Action<T>)l)(arg));
    }
}
