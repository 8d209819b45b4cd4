/*
 * Game context bindings. MapBindings registers the signal manager and model and wires
 * GameStartSignal to GameStartCommand. It binds IGSService to one GSService singleton that other
 * contexts can share, and routes the send-message signal to SendCGMessageCommand.
 */
using com.bribevex.Context;
using com.bribevex.Common;
using UnityEngine;
using strange.extensions.context.api;

namespace com.bribevex.Context.Game
{

    public class GameStartSignal : strange.extensions.signal.impl.Signal
    {
    }



    public class GameContext : SignalMVCSContext<GameStartSignal>
    {
        public GameContext(MonoBehaviour view) : base(view)
        {
        }

        public override IContext Start()
        {
            IContext ctx = base.Start();
            // The signal is dispatched after base.Start, so every binding exists by the time the
            // start command runs.
            InjectionBinder.GetInstance<GameStartSignal>().Dispatch();
            return ctx;
        }

        protected override void MapBindings()
        {
            this.MapBindings< GameSignalManager, GameModel, GameStartCommand >( Singleton< GameSignalManager >.Instance, Singleton< GameModel >.Instance );
            InjectionBinder.Bind< IGSService >().To< GSService >().ToSingleton().CrossContext();
            CommandBinder.Bind(Singleton<GameSignalManager>.Instance.ServiceSignalManager.SendCGMessageSignal).To<SendCGMessageCommand>();
        }

    }
}
