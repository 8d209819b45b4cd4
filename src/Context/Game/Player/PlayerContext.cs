using com.bribevex.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Player
{
    public class PlayerStartSignal : Signal
    {
    }

    /// <summary>
    /// Signals of the player context.
    /// </summary>
    public class PlayerSignalManager : Singleton<PlayerSignalManager>
    {
    }

    /// <summary>
    /// Runs once when ContextUtils starts the player context.
    /// </summary>
    public class PlayerStartCommand : CommandBase
    {
        public override void Execute()
        {
            LogManager.Log("PlayerStartCommand");
        }
    }

    /// <summary>
    /// Maps the player signal manager and model, and the start signal to PlayerStartCommand.
    /// </summary>
    public class PlayerContext : SignalMVCSContext<PlayerStartSignal>
    {
        public PlayerContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            this.MapBindings<PlayerSignalManager, PlayerModel, PlayerStartCommand>(Singleton<PlayerSignalManager>.Instance, Singleton<PlayerModel>.Instance);
        }
    }

    public class PlayerRoot : ContextRoot<PlayerRoot, PlayerContext>
    {
    }
}
