namespace com.bribevex.Context
{
    /// <summary>
    /// Which root started the app.
    /// </summary>
    public enum Entrance
    {
        Game,
    }
}
