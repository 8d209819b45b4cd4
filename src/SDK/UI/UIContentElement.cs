using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// One element of a scroll content: its data index and its GameObject.
    /// </summary>
    public class UIContentElement
    {
        public int DataIndex;
        public GameObject GameObject;
    }
}
