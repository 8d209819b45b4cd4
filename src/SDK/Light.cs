namespace com.bribevex.SDK
{
    /// <summary>
    /// Light of the UI 3D actors; named by an alias only.
    /// </summary>
    public class Light
    {
    }
}
