namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Canvas sorting layers, bottom to top; each canvas of the UI root is keyed by the member's
    /// name. A pop-up opened over an overlay layer goes one layer higher.
    /// </summary>
    public enum SortingLayerType
    {
        Normal,
        Overlay_Normal,
        Overlay_1,
        Overlay_2,
        Overlay_3,
        Count,
    }
}
