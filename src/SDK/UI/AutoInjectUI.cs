using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Base of element views whose [AutoUIInject] fields are bound by GameObjectHelper.TouchAutoInjectUI.
    /// </summary>
    public class AutoInjectUI : MonoBehaviour, IAutoInjectUI
    {
    }
}
