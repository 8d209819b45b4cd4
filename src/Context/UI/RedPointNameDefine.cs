namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Red-dot ids.
    /// </summary>
    public static class RedPointNameDefine
    {
        public enum RedPointNameType
        {
        }
    }
}
