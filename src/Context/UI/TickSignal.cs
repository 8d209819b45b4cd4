using strange.extensions.signal.impl;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Per-frame tick of an active view (delta time in seconds).
    /// </summary>
    public class TickSignal : Signal<float>
    {
    }
}
