using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Puts the canvases under this object on the sorting layer of the canvas that holds it.
    /// </summary>
    public class AutoSetSortingLayerComponent : MonoBehaviour
    {
        public void AutoReset()
        {
            Canvas holder = null;
            for (var parent = transform.parent; null != parent && null == holder; parent = parent.parent)
            {
                holder = parent.GetComponent<Canvas>();
            }

            foreach (var canvas in GetComponentsInChildren<Canvas>(true))
            {
                canvas.sortingLayerName = holder.sortingLayerName;
            }
        }
    }
}
