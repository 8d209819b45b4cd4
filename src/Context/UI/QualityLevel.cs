namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Graphics quality levels of the settings; GameRecord.cs aliases it.
    /// </summary>
    public enum QualityLevel
    {
    }
}
