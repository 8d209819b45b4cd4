namespace com.bribevex.Common
{
    /// <summary>
    /// Sound ids.
    /// </summary>
    public enum AudioId
    {
        Close = 1,
        BrickCollision = 2,
    }
}
