// Stand-in for StrangeIoC's signal command binder (strange.extensions.command), with the game fork's names.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api
{
    /// <summary>
    /// Binds signals to commands with only To and Once. Unlike StrangeIoC, there is no InSequence
    /// or Pooled, and a Command has no Retain, Release or Fail, so each command runs synchronously
    /// and is finished when Execute returns.
    /// </summary>
    public interface ICommandBinder
    {
        ICommandBinding Bind(object value);
        ICommandBinding Bind<T>();
    }

    public interface ICommandBinding
    {
        ICommandBinding To<T>();
        ICommandBinding Once();
    }
}

namespace strange.extensions.command.impl
{
    public abstract class Command
    {
        public IInjectionBinder InjectionBinder { get; set; }

        public abstract void Execute();
    }

    /// <summary>
    /// Binds signals to commands: each dispatch creates the commands, injects the dispatched values
    /// by the signal's types and the context's bindings, and calls Execute.
    /// </summary>
    public class CommandBinder : ICommandBinder
    {
        private readonly InjectionBinder _injectionBinder;
        private readonly Dictionary<BaseSignal, CommandBinding> _bindings = new Dictionary<BaseSignal, CommandBinding>();

        public CommandBinder(InjectionBinder injectionBinder)
        {
            _injectionBinder = injectionBinder;
        }

        /// <summary>
        /// Binds the signal of type T that the injection binder gives (bound as a singleton if unbound).
        /// </summary>
        public ICommandBinding Bind<T>()
        {
            if (_injectionBinder.Find(typeof(T), null) == null)
            {
                _injectionBinder.Bind<T>().ToSingleton();
            }
            return Bind(_injectionBinder.GetInstance<T>());
        }

        public ICommandBinding Bind(object value)
        {
            BaseSignal signal = (BaseSignal)value;
            CommandBinding binding;
            if (!_bindings.TryGetValue(signal, out binding))
            {
                binding = new CommandBinding(this, signal);
                _bindings.Add(signal, binding);
                signal.CommandListener += binding.Run;
            }
            return binding;
        }

        private sealed class CommandBinding : ICommandBinding
        {
            private readonly CommandBinder _binder;
            private readonly BaseSignal _signal;
            private readonly List<Type> _commands = new List<Type>();
            private bool _once;

            public CommandBinding(CommandBinder binder, BaseSignal signal)
            {
                _binder = binder;
                _signal = signal;
            }

            public ICommandBinding To<T>()
            {
                _commands.Add(typeof(T));
                return this;
            }

            public ICommandBinding Once()
            {
                _once = true;
                return this;
            }

            public void Run(object[] values)
            {
                if (_once)
                {
                    _signal.CommandListener -= Run;
                    _binder._bindings.Remove(_signal);
                }
                Dictionary<Type, object> extras = new Dictionary<Type, object>();
                Type[] types = _signal.GetTypes();
                for (int i = 0; i < types.Length; i++)
                {
                    extras[types[i]] = values[i];
                }
                InjectionBinder injector = _binder._injectionBinder;
                foreach (Type commandType in _commands.ToArray())
                {
                    Command command = (Command)Activator.CreateInstance(commandType);
                    command.InjectionBinder = injector;
                    injector.Inject(command, extras);
                    command.Execute();
                }
            }
        }
    }
}
