using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context
{
    /// <summary>
    /// MVCS context started by one signal: MapBindings binds it to the start command, Launch
    /// dispatches it.
    /// </summary>
    public class SignalMVCSContext<TStartSignal> : MVCSContext, ILaunchable where TStartSignal : Signal
    {
        public SignalMVCSContext(MonoBehaviour view) : base(view)
        {
        }

        /// <summary>
        /// Binds the signal manager and the model instances, and the start signal to the start command
        /// for its first dispatch.
        /// </summary>
        protected void MapBindings<TSignalManager, TModel, TStartCommand>(TSignalManager signalManager, TModel model)
        {
            InjectionBinder.Bind<TSignalManager>().ToValue(signalManager);
            InjectionBinder.Bind<TModel>().ToValue(model);
            CommandBinder.Bind<TStartSignal>().To<TStartCommand>().Once();
        }

        protected void BindUIView<TView, TMediator>()
        {
            MediationBinder.Bind<TView>().To<TMediator>();
        }

        /// <summary>
        /// Dispatches the start signal, which runs the start command.
        /// </summary>
        public void Launch()
        {
            InjectionBinder.GetInstance<TStartSignal>().Dispatch();
        }
    }
}
