namespace com.bribevex.Common
{
    /// <summary>
    /// Id categories of GuidGenerator.
    /// </summary>
    public enum ObjectType
    {
        Observer = 1,
        TaskQueue = 2,
    }
}
