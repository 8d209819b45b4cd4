namespace com.bribevex.Context.Game.Scene
{
    /// <summary>
    /// A command that handles one incoming server message.
    /// </summary>
    public interface IMessageHandleCommand
    {
    }
}
