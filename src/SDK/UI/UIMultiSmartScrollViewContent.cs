using System;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// List content whose elements may use different prefabs, picked by getElementIndexFunc.
    /// </summary>
    public class UIMultiSmartScrollViewContent : UIScrollContentBase
    {
        /// <summary>
        /// Once elements exist, a further Init is ignored unless isReinit asks to rebuild them.
        /// </summary>
        public void Init(string elementPrefabResourcePath, int elementCount, Action<GameObject, int> onInitializeElement,
            Action<GameObject, int> onDestroyElement, Action setUpdateContentSize, Func<int, int> getElementIndexFunc,
            bool isReinit = false)
        {
            if (Elements.Count > 0 && !isReinit)
            {
                return;
            }
            InitContent(elementPrefabResourcePath, elementCount, onInitializeElement, onDestroyElement, setUpdateContentSize, getElementIndexFunc);
        }

        public void AddElements(int addDataCount)
        {
            AddContentElements(addDataCount);
        }

        public void SetScrollbarValue(float value, float changeTime)
        {
            MoveScrollTo(new Vector2(ScrollRect.horizontalNormalizedPosition, value), changeTime);
        }

        public float GetScrollbarValue()
        {
            return ScrollRect.verticalNormalizedPosition;
        }
    }
}
