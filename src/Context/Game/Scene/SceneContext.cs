using com.bribevex.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Scene
{
    public class SceneStartSignal : Signal
    {
    }

    /// <summary>
    /// Signals of the scene context.
    /// </summary>
    public class SceneSignalManager : Singleton<SceneSignalManager>
    {
    }

    /// <summary>
    /// Runs once when ContextUtils starts the scene context.
    /// </summary>
    public class SceneStartCommand : CommandBase
    {
        public override void Execute()
        {
            LogManager.Log("SceneStartCommand");
        }
    }

    /// <summary>
    /// Maps the scene signal manager and model, and the start signal to SceneStartCommand.
    /// </summary>
    public class SceneContext : SignalMVCSContext<SceneStartSignal>
    {
        public SceneContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            this.MapBindings<SceneSignalManager, SceneModel, SceneStartCommand>(Singleton<SceneSignalManager>.Instance, Singleton<SceneModel>.Instance);
        }
    }

    public class SceneRoot : ContextRoot<SceneRoot, SceneContext>
    {
    }
}
