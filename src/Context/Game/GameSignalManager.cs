/*
 * Singleton that groups signals into command, view and service sets. Only ServiceSignalManager
 * holds a signal: the send-message signal that GameContext binds to SendCGMessageCommand.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game
{
    
    public class GameSignalManager : Singleton<GameSignalManager>
    {
        public class CommandManager
		{
        }

        public class ViewManager
		{
        }

        public class ServiceManager
		{
            /// <summary>
            /// Dispatch a CommandParam here to send a game-server message through the bound
            /// command.
            /// </summary>
            public readonly Signal<SendCGMessageCommand.CommandParam> SendCGMessageSignal =
				new Signal<SendCGMessageCommand.CommandParam>();
        }

        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();
    }
}
