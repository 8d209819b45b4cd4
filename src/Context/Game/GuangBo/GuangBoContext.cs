using com.bribevex.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.GuangBo
{
    public class GuangBoStartSignal : Signal
    {
    }

    /// <summary>
    /// Signals of the broadcast context.
    /// </summary>
    public class GuangBoSignalManager : Singleton<GuangBoSignalManager>
    {
    }

    /// <summary>
    /// Runs once when ContextUtils starts the broadcast context.
    /// </summary>
    public class GuangBoStartCommand : CommandBase
    {
        public override void Execute()
        {
            LogManager.Log("GuangBoStartCommand");
        }
    }

    /// <summary>
    /// Maps the broadcast signal manager and model, and the start signal to GuangBoStartCommand.
    /// </summary>
    public class GuangBoContext : SignalMVCSContext<GuangBoStartSignal>
    {
        public GuangBoContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            this.MapBindings<GuangBoSignalManager, GuangBoModel, GuangBoStartCommand>(Singleton<GuangBoSignalManager>.Instance, Singleton<GuangBoModel>.Instance);
        }
    }

    public class GuangBoRoot : ContextRoot<GuangBoRoot, GuangBoContext>
    {
    }
}
