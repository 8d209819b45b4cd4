using UnityEngine.UI;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Rich text whose links and inline images are drawn by the engine's Text.
    /// </summary>
    public class LinkImageText : Text
    {
    }
}
