using com.bribevex.Common;
using strange.extensions.context.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickStartSignal : Signal
    {
    }

    /// <summary>
    /// Signals of the brick context.
    /// </summary>
    public class BrickSignalManager : Singleton<BrickSignalManager>
    {
    }

    /// <summary>
    /// Runs once when ContextUtils starts the brick context.
    /// </summary>
    public class BrickStartCommand : CommandBase
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }

        /// <summary>
        /// The brick manager lives under the brick root.
        /// </summary>
        public override void Execute()
        {
            ContextView.AddComponent<BrickManager>();
            LogManager.Log("BrickStartCommand");
        }
    }

    /// <summary>
    /// Maps the brick signal manager and model, and the start signal to BrickStartCommand.
    /// </summary>
    public class BrickContext : SignalMVCSContext<BrickStartSignal>
    {
        public BrickContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            this.MapBindings<BrickSignalManager, BrickModel, BrickStartCommand>(Singleton<BrickSignalManager>.Instance, Singleton<BrickModel>.Instance);
        }
    }

    public class BrickRoot : ContextRoot<BrickRoot, BrickContext>
    {
    }
}
