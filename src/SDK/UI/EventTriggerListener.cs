using UnityEngine;
using UnityEngine.EventSystems;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// A clickable UI object: a click calls OnClickDelegate with the object and the pointer data.
    /// </summary>
    public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
    {
        public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

        public PointerDelegate OnClickDelegate;

        public void OnPointerClick(PointerEventData eventData)
        {
            OnClickDelegate?.Invoke(gameObject, eventData);
        }
    }
}
