namespace com.bribevex.Context.Game
{
    /// <summary>
    /// Game-server service: sends client messages and runs their response callbacks.
    /// </summary>
    public interface IGSService
    {
        void SendMessage(SendCGMessageCommand.CommandParam param);
    }
}
