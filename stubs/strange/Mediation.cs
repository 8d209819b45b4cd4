// Stand-in for StrangeIoC's mediation (strange.extensions.mediation.impl): views, mediators and their binder.
using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    /// <summary>
    /// Registers with a context on the engine's Start message; its mediators' OnRemove runs when it is destroyed.
    /// Subclasses that need Start or OnDestroy override them and call the base.
    /// </summary>
    public class View : MonoBehaviour
    {
        private bool _isRegistered;

        internal readonly List<Mediator> Mediators = new List<Mediator>();

        protected virtual void Start()
        {
            if (!_isRegistered)
            {
                _isRegistered = true;
                MVCSContext.RegisterView(this);
            }
        }

        protected virtual void OnDestroy()
        {
            Mediator[] mediators = Mediators.ToArray();
            Mediators.Clear();
            foreach (Mediator mediator in mediators)
            {
                mediator.OnRemove();
            }
        }
    }

    /// <summary>
    /// Maps view types to the mediator types added to them.
    /// </summary>
    public class MediationBinder
    {
        private readonly Dictionary<Type, List<Type>> _bindings = new Dictionary<Type, List<Type>>();

        public MediationBinding Bind<T>()
        {
            List<Type> mediators;
            if (!_bindings.TryGetValue(typeof(T), out mediators))
            {
                _bindings.Add(typeof(T), mediators = new List<Type>());
            }
            return new MediationBinding(mediators);
        }

        internal List<Type> GetMediators(Type viewType)
        {
            List<Type> mediators;
            return _bindings.TryGetValue(viewType, out mediators) ? mediators : null;
        }
    }

    public class MediationBinding
    {
        private readonly List<Type> _mediators;

        internal MediationBinding(List<Type> mediators)
        {
            _mediators = mediators;
        }

        public MediationBinding To<T>()
        {
            _mediators.Add(typeof(T));
            return this;
        }
    }
}
