namespace com.bribevex.Common
{
    /// <summary>
    /// Engine tag names; ToString() gives the tag.
    /// </summary>
    public enum Tag
    {
        UIRoot,
    }
}
