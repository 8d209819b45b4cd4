namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Categories of a view's tween groups; Count is the number of categories.
    /// </summary>
    public enum UIActorGroupType
    {
        Default,
        Count,
    }
}
