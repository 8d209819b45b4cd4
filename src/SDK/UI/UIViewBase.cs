using strange.extensions.mediation.impl;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Base of the UI views: a strange View, mediated and injected when it starts.
    /// </summary>
    public class UIViewBase : View
    {
    }
}
