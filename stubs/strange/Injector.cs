// Stand-in for StrangeIoC's injector (strange.extensions.injector), with the game fork's names.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.injector.api;

namespace strange.extensions.injector.api
{
    /// <summary>
    /// Bindings by type and name, with a fallback to the cross-context binder, filled in by
    /// property injection only. Unlike StrangeIoC, instances are made with their parameterless
    /// constructor, with no constructor injection, and the binder has no Unbind and no GetInstance
    /// by name.
    /// </summary>
    public interface IInjectionBinder
    {
        IInjectionBinding Bind<T>();
        T GetInstance<T>();
    }

    public interface IInjectionBinding
    {
        IInjectionBinding To<T>();
        IInjectionBinding ToValue(object o);
        IInjectionBinding ToSingleton();
        IInjectionBinding CrossContext();
        IInjectionBinding ToName(object name);
    }
}

namespace strange.extensions.injector.impl
{
    /// <summary>
    /// Bindings by type and name; what this binder lacks is looked up in the cross-context binder.
    /// </summary>
    public class InjectionBinder : IInjectionBinder
    {
        internal static readonly InjectionBinder CrossContextBinder = new InjectionBinder();

        private readonly Dictionary<(Type, object), InjectionBinding> _bindings = new Dictionary<(Type, object), InjectionBinding>();

        /// <summary>
        /// A new binding replaces the one with the same type and name.
        /// </summary>
        public IInjectionBinding Bind<T>()
        {
            InjectionBinding binding = new InjectionBinding(this, typeof(T));
            Add(binding);
            return binding;
        }

        public T GetInstance<T>()
        {
            InjectionBinding binding = Find(typeof(T), null);
            if (binding == null)
            {
                throw new InvalidOperationException("No injection binding for " + typeof(T));
            }
            return (T)binding.GetValue(this);
        }

        /// <summary>
        /// Sets the [Inject] properties (an unbound one stays unset), then calls the [PostConstruct] methods.
        /// Values in <paramref name="extras"/> win over bindings for unnamed properties of their exact type.
        /// </summary>
        internal object Inject(object target, IDictionary<Type, object> extras = null)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (PropertyInfo property in type.GetProperties(flags | BindingFlags.DeclaredOnly))
                {
                    Inject attribute = property.GetCustomAttribute<Inject>();
                    if (attribute == null || !property.CanWrite)
                    {
                        continue;
                    }
                    object value;
                    if (attribute.Name != null || extras == null || !extras.TryGetValue(property.PropertyType, out value))
                    {
                        InjectionBinding binding = Find(property.PropertyType, attribute.Name);
                        if (binding == null)
                        {
                            continue;
                        }
                        value = binding.GetValue(this);
                    }
                    property.SetValue(target, value);
                }
            }
            foreach (MethodInfo method in target.GetType().GetMethods(flags))
            {
                if (method.GetCustomAttribute<PostConstruct>() != null && method.GetParameters().Length == 0)
                {
                    // There is no priority here: [PostConstruct] methods run in whatever order
                    // reflection lists them, whereas StrangeIoC orders them by priority.
                    method.Invoke(target, null);
                }
            }
            return target;
        }

        internal InjectionBinding Find(Type type, object name)
        {
            InjectionBinding binding;
            if (_bindings.TryGetValue((type, name), out binding))
            {
                return binding;
            }
            return this == CrossContextBinder ? null : CrossContextBinder.Find(type, name);
        }

        internal void Add(InjectionBinding binding)
        {
            _bindings[(binding.Type, binding.Name)] = binding;
        }

        internal void Remove(InjectionBinding binding)
        {
            InjectionBinding current;
            if (_bindings.TryGetValue((binding.Type, binding.Name), out current) && current == binding)
            {
                _bindings.Remove((binding.Type, binding.Name));
            }
        }

        internal void Clear()
        {
            _bindings.Clear();
        }
    }

    /// <summary>
    /// One binding: a value (injected on its first request), or a type made per request or once as a singleton.
    /// </summary>
    public class InjectionBinding : IInjectionBinding
    {
        private InjectionBinder _owner;
        private Type _to;
        private object _value;
        private bool _hasValue;
        private bool _valueInjected;
        private bool _isSingleton;

        internal InjectionBinding(InjectionBinder owner, Type type)
        {
            _owner = owner;
            Type = type;
            _to = type;
        }

        public Type Type { get; private set; }

        public object Name { get; private set; }

        public IInjectionBinding To<T>()
        {
            _to = typeof(T);
            return this;
        }

        public IInjectionBinding ToValue(object o)
        {
            _value = o;
            _hasValue = true;
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            _isSingleton = true;
            return this;
        }

        public IInjectionBinding CrossContext()
        {
            Move(InjectionBinder.CrossContextBinder, Name);
            return this;
        }

        public IInjectionBinding ToName(object name)
        {
            Move(_owner, name);
            return this;
        }

        internal object GetValue(InjectionBinder injector)
        {
            if (!_hasValue)
            {
                object instance = Activator.CreateInstance(_to);
                if (_isSingleton)
                {
                    ToValue(instance);
                    _valueInjected = true;
                }
                return injector.Inject(instance);
            }
            if (!_valueInjected && _value != null)
            {
                _valueInjected = true;
                injector.Inject(_value);
            }
            return _value;
        }

        private void Move(InjectionBinder owner, object name)
        {
            _owner.Remove(this);
            _owner = owner;
            Name = name;
            _owner.Add(this);
        }
    }
}
