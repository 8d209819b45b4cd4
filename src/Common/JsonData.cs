namespace com.bribevex.Common
{
    /// <summary>
    /// Base of the settings that GameRecord keeps as JSON.
    /// </summary>
    public class JsonData
    {
    }
}
