namespace com.bribevex.Context.Game
{
    /// <summary>
    /// Service implementation bound to IGSService in GameContext.
    /// </summary>
    public class GSService : IGSService
    {
    }
}
