using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Draws an effect above the UI canvas it sits in: the effect gets its own canvas on the same
    /// sorting layer, one order higher.
    /// </summary>
    public class SetOrderInLayerComponent : MonoBehaviour
    {
        public void AutoSet()
        {
            Canvas parentCanvas = null;
            for (var parent = transform.parent; null != parent && null == parentCanvas; parent = parent.parent)
            {
                parentCanvas = parent.GetComponent<Canvas>();
            }

            var canvas = gameObject.TouchComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingLayerName = parentCanvas.sortingLayerName;
            canvas.sortingOrder = parentCanvas.sortingOrder + 1;
        }
    }
}
