// Stand-in for StrangeIoC's MVCS context (strange.extensions.context), with the game fork's PascalCase names.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using Injector = strange.extensions.injector.impl.InjectionBinder;

namespace strange.extensions.context.api
{
    public interface IContext
    {
    }

    public enum ContextKeys
    {
        CONTEXT_VIEW
    }
}

namespace strange.extensions.context.impl
{
    /// <summary>
    /// A context on a MonoBehaviour view. Contexts alive together share the cross-context bindings;
    /// the first context made when none is alive starts them afresh.
    /// </summary>
    public class MVCSContext : IContext
    {
        private static readonly List<MVCSContext> s_Contexts = new List<MVCSContext>();

        private readonly Injector _injector = new Injector();
        private readonly MonoBehaviour _view;

        /// <summary>
        /// Sets the view (injected as a GameObject named ContextKeys.CONTEXT_VIEW), registers the context and starts it.
        /// </summary>
        public MVCSContext(MonoBehaviour view)
        {
            s_Contexts.RemoveAll(context => !context.IsAlive);
            if (s_Contexts.Count == 0)
            {
                Injector.CrossContextBinder.Clear();
            }
            s_Contexts.Add(this);
            _view = view;
            InjectionBinder = _injector;
            CommandBinder = new CommandBinder(_injector);
            InjectionBinder.Bind<GameObject>().ToValue(view.gameObject).ToName(ContextKeys.CONTEXT_VIEW);
            Start();
        }

        public IInjectionBinder InjectionBinder { get; }

        public ICommandBinder CommandBinder { get; }

        public MediationBinder MediationBinder { get; } = new MediationBinder();

        private bool IsAlive
        {
            get { return _view != null; }
        }

        public virtual IContext Start()
        {
            MapBindings();
            return this;
        }

        protected virtual void MapBindings()
        {
        }

        /// <summary>
        /// Registers a started view with the living context that binds its type, else the first living one:
        /// injects the view, then adds, injects (the view by its class types) and registers each bound mediator.
        /// </summary>
        internal static void RegisterView(View view)
        {
            s_Contexts.RemoveAll(context => !context.IsAlive);
            MVCSContext owner = s_Contexts.Find(context => context.MediationBinder.GetMediators(view.GetType()) != null);
            owner = owner ?? (s_Contexts.Count > 0 ? s_Contexts[0] : null);
            if (owner == null)
            {
                return;
            }
            owner._injector.Inject(view);
            List<Type> mediatorTypes = owner.MediationBinder.GetMediators(view.GetType());
            if (mediatorTypes == null)
            {
                return;
            }
            Dictionary<Type, object> viewTypes = new Dictionary<Type, object>();
            for (Type type = view.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                viewTypes[type] = view;
            }
            foreach (Type mediatorType in mediatorTypes)
            {
                Mediator mediator = (Mediator)view.gameObject.AddComponent(mediatorType);
                owner._injector.Inject(mediator, viewTypes);
                view.Mediators.Add(mediator);
                mediator.OnRegister();
            }
        }
    }
}
