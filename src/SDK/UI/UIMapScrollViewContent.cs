using System;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Map content: elements fill rows of ColumnCount cells, left to right and top to bottom, and
    /// the scroll value is the ScrollRect's 2D normalizedPosition.
    /// </summary>
    public class UIMapScrollViewContent : UIScrollContentBase
    {
        public int ColumnCount = 1;

        /// <summary>
        /// getElementIndexFunc picks each element's prefab, as in UIMultiSmartScrollViewContent.
        /// </summary>
        public void Init(string elementPrefabResourcePath, int elementCount, Action<GameObject, int> onInitializeElement,
            Action<GameObject, int> onDestroyElement, Action setUpdateContentSize, Func<int, int> getElementIndexFunc)
        {
            InitContent(elementPrefabResourcePath, elementCount, onInitializeElement, onDestroyElement, setUpdateContentSize, getElementIndexFunc);
        }

        public void SetScrollbarValue(Vector2 value, float changeTime)
        {
            MoveScrollTo(value, changeTime);
        }

        public Vector2 GetScrollbarValue()
        {
            return ScrollRect.normalizedPosition;
        }

        protected override Vector2 GetElementPosition(int dataIndex, Vector2 cellSize, ref Vector2 contentSize)
        {
            int column = dataIndex % ColumnCount;
            int row = dataIndex / ColumnCount;
            contentSize = new Vector2(Mathf.Max(contentSize.x, (column + 1) * cellSize.x), Mathf.Max(contentSize.y, (row + 1) * cellSize.y));
            return new Vector2(column * cellSize.x, -row * cellSize.y);
        }
    }
}
