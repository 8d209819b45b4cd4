using com.bribevex.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Login
{
    public class LoginStartSignal : Signal
    {
    }

    /// <summary>
    /// Signals of the login context.
    /// </summary>
    public class LoginSignalManager : Singleton<LoginSignalManager>
    {
    }

    /// <summary>
    /// Runs once when ContextUtils starts the login context.
    /// </summary>
    public class LoginStartCommand : CommandBase
    {
        public override void Execute()
        {
            LogManager.Log("LoginStartCommand");
        }
    }

    /// <summary>
    /// Maps the login signal manager and model, and the start signal to LoginStartCommand.
    /// </summary>
    public class LoginContext : SignalMVCSContext<LoginStartSignal>
    {
        public LoginContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            this.MapBindings<LoginSignalManager, LoginModel, LoginStartCommand>(Singleton<LoginSignalManager>.Instance, Singleton<LoginModel>.Instance);
        }
    }

    public class LoginRoot : ContextRoot<LoginRoot, LoginContext>
    {
    }
}
