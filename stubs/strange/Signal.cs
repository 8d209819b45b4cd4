// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl).
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    /// <summary>
    /// Common part of the signals: the command binder's listener and the dispatched types.
    /// </summary>
    public abstract class BaseSignal
    {
        internal event Action<object[]> CommandListener;

        internal abstract Type[] GetTypes();

        protected void DispatchToCommands(params object[] values)
        {
            if (CommandListener != null)
            {
                CommandListener(values);
            }
        }
    }

    public class Signal : BaseSignal
    {
        private readonly List<Action> _listeners = new List<Action>();

        public void AddListener(Action callback) { _listeners.Add(callback); }

        public void Dispatch()
        {
            foreach (Action callback in _listeners.ToArray())
            {
                callback();
            }
            DispatchToCommands();
        }

        internal override Type[] GetTypes() { return Type.EmptyTypes; }
    }

    /// <summary>
    /// A listener is kept once: a mediator and its base class may both add the same OnClick.
    /// </summary>
    public class Signal<T> : BaseSignal
    {
        private readonly List<Action<T>> _listeners = new List<Action<T>>();

        public void AddListener(Action<T> callback)
        {
            if (!_listeners.Contains(callback))
            {
                _listeners.Add(callback);
            }
        }

        public void RemoveListener(Action<T> callback) { _listeners.Remove(callback); }

        public void RemoveAllListeners() { _listeners.Clear(); }

        public void Dispatch(T type1)
        {
            foreach (Action<T> callback in _listeners.ToArray())
            {
                callback(type1);
            }
            DispatchToCommands(type1);
        }

        internal override Type[] GetTypes() { return new[] { typeof(T) }; }
    }

    /// <summary>
    /// Only bound to commands; nothing listens to it directly.
    /// </summary>
    public class Signal<T, U> : BaseSignal
    {
        public void Dispatch(T type1, U type2)
        {
            DispatchToCommands(type1, type2);
        }

        internal override Type[] GetTypes() { return new[] { typeof(T), typeof(U) }; }
    }
}
