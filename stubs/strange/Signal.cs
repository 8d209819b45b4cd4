// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl).
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    /// <summary>
    /// Common part of the signals: the listeners the command binder adds and the dispatched types.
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

    /// <summary>
    /// Listeners in adding order; a listener is kept once, and one added with AddOnce leaves after its call.
    /// </summary>
    internal sealed class ListenerList<TAction> where TAction : Delegate
    {
        private readonly List<TAction> _all = new List<TAction>();
        private readonly List<TAction> _once = new List<TAction>();

        public void Add(TAction callback, bool once)
        {
            if (!_all.Contains(callback))
            {
                _all.Add(callback);
                if (once)
                {
                    _once.Add(callback);
                }
            }
        }

        public void Remove(TAction callback)
        {
            _all.Remove(callback);
            _once.Remove(callback);
        }

        public void Clear()
        {
            _all.Clear();
            _once.Clear();
        }

        /// <summary>
        /// The listeners to call for one dispatch; the once-listeners are dropped first.
        /// </summary>
        public TAction[] Take()
        {
            TAction[] result = _all.ToArray();
            foreach (TAction callback in _once)
            {
                _all.Remove(callback);
            }
            _once.Clear();
            return result;
        }
    }

    public class Signal : BaseSignal
    {
        private readonly ListenerList<Action> _listeners = new ListenerList<Action>();

        public void AddListener(Action callback) { _listeners.Add(callback, false); }

        public void AddOnce(Action callback) { _listeners.Add(callback, true); }

        public void RemoveListener(Action callback) { _listeners.Remove(callback); }

        public void RemoveAllListeners() { _listeners.Clear(); }

        public void Dispatch()
        {
            foreach (Action callback in _listeners.Take())
            {
                callback();
            }
            DispatchToCommands();
        }

        internal override Type[] GetTypes() { return Type.EmptyTypes; }
    }

    public class Signal<T> : BaseSignal
    {
        private readonly ListenerList<Action<T>> _listeners = new ListenerList<Action<T>>();

        public void AddListener(Action<T> callback) { _listeners.Add(callback, false); }

        public void AddOnce(Action<T> callback) { _listeners.Add(callback, true); }

        public void RemoveListener(Action<T> callback) { _listeners.Remove(callback); }

        public void RemoveAllListeners() { _listeners.Clear(); }

        public void Dispatch(T type1)
        {
            foreach (Action<T> callback in _listeners.Take())
            {
                callback(type1);
            }
            DispatchToCommands(type1);
        }

        internal override Type[] GetTypes() { return new[] { typeof(T) }; }
    }

    public class Signal<T, U> : BaseSignal
    {
        private readonly ListenerList<Action<T, U>> _listeners = new ListenerList<Action<T, U>>();

        public void AddListener(Action<T, U> callback) { _listeners.Add(callback, false); }

        public void AddOnce(Action<T, U> callback) { _listeners.Add(callback, true); }

        public void RemoveListener(Action<T, U> callback) { _listeners.Remove(callback); }

        public void RemoveAllListeners() { _listeners.Clear(); }

        public void Dispatch(T type1, U type2)
        {
            foreach (Action<T, U> callback in _listeners.Take())
            {
                callback(type1, type2);
            }
            DispatchToCommands(type1, type2);
        }

        internal override Type[] GetTypes() { return new[] { typeof(T), typeof(U) }; }
    }
}
