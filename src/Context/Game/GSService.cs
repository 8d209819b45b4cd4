using GameServer;

namespace com.bribevex.Context.Game
{
    /// <summary>
    /// Service implementation bound to IGSService in GameContext.
    /// </summary>
    public class GSService : IGSService
    {
        private GameServerConnection _connection;

        /// <summary>
        /// Sends the message over the game-server connection (connecting when there is none);
        /// the connection runs ResponseCallback on the answer.
        /// </summary>
        public void SendMessage(SendCGMessageCommand.CommandParam param)
        {
            if (_connection == null)
            {
                _connection = GameServerConnection.Connect();
            }
            _connection.Send(param.Message, param.ResponseCallback);
        }
    }
}
