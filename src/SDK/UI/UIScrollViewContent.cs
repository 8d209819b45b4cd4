using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Shared part of the scroll contents: every element exists at once under the content of the
    /// ScrollRect on this object and is laid out in the LateUpdate after a change.
    /// </summary>
    public abstract class UIScrollContentBase : MonoBehaviour
    {
        /// <summary>
        /// Gap between neighbouring elements.
        /// </summary>
        public float Spacing;

        protected readonly List<UIContentElement> Elements = new List<UIContentElement>();

        private string _elementPrefabResourcePath;
        private Action<GameObject, int> _onInitializeElement;
        private Action<GameObject, int> _onDestroyElement;
        private Action _setUpdateContentSize;
        private Func<int, int> _getElementIndexFunc;
        private bool _isLaidOut = true;

        public ScrollRect ScrollRect => GetComponent<ScrollRect>();

        protected RectTransform Content => ScrollRect.content;

        /// <summary>
        /// The element prefab is Resources path string.Format(elementPrefabResourcePath, elementIndex),
        /// elementIndex being getElementIndexFunc(dataIndex) (0 when null), so a path without "{0}"
        /// is one prefab for all.
        /// </summary>
        protected void InitContent(string elementPrefabResourcePath, int elementCount, Action<GameObject, int> onInitializeElement,
            Action<GameObject, int> onDestroyElement, Action setUpdateContentSize, Func<int, int> getElementIndexFunc)
        {
            Reset();
            _elementPrefabResourcePath = elementPrefabResourcePath;
            _onInitializeElement = onInitializeElement;
            _onDestroyElement = onDestroyElement;
            _setUpdateContentSize = setUpdateContentSize;
            _getElementIndexFunc = getElementIndexFunc;
            AddContentElements(elementCount);
        }

        protected void AddContentElements(int addDataCount)
        {
            for (int i = 0; i < addDataCount; i++)
            {
                int dataIndex = Elements.Count;
                int elementIndex = null == _getElementIndexFunc ? 0 : _getElementIndexFunc(dataIndex);
                GameObject prefab = Resources.Load<GameObject>(string.Format(_elementPrefabResourcePath, elementIndex));
                UIContentElement element = new UIContentElement { DataIndex = dataIndex, GameObject = Object.Instantiate(prefab, Content) };
                Elements.Add(element);
                OnCreateElement(element);
                _onInitializeElement?.Invoke(element.GameObject, dataIndex);
            }
            _isLaidOut = false;
        }

        protected virtual void OnCreateElement(UIContentElement element)
        {
        }

        /// <summary>
        /// Destroys every element, calling onDestroyElement for each first.
        /// </summary>
        public void Reset()
        {
            foreach (UIContentElement element in Elements)
            {
                _onDestroyElement?.Invoke(element.GameObject, element.DataIndex);
                Object.Destroy(element.GameObject);
            }
            Elements.Clear();
            _isLaidOut = false;
        }

        public IEnumerator WaitForSetUpdateRectElementAsync()
        {
            while (!_isLaidOut)
            {
                yield return null;
            }
        }

        public void RefreshAll()
        {
            foreach (UIContentElement element in Elements)
            {
                _onInitializeElement?.Invoke(element.GameObject, element.DataIndex);
            }
        }

        public void Refresh(int dataIndex)
        {
            UIContentElement element = GetByDataIndex(dataIndex);
            if (null != element)
            {
                _onInitializeElement?.Invoke(element.GameObject, dataIndex);
            }
        }

        /// <summary>
        /// Null for an index outside the list.
        /// </summary>
        public UIContentElement GetByDataIndex(int dataIndex)
        {
            return dataIndex >= 0 && dataIndex < Elements.Count ? Elements[dataIndex] : null;
        }

        /// <summary>
        /// Moves ScrollRect.normalizedPosition to value over changeTime seconds (at once when 0 or inactive).
        /// </summary>
        protected void MoveScrollTo(Vector2 value, float changeTime)
        {
            StopAllCoroutines();
            if (changeTime > 0f && isActiveAndEnabled)
            {
                StartCoroutine(MoveScroll(value, changeTime));
            }
            else
            {
                ScrollRect.normalizedPosition = value;
            }
        }

        private IEnumerator MoveScroll(Vector2 value, float changeTime)
        {
            Vector2 from = ScrollRect.normalizedPosition;
            for (float time = 0f; time < changeTime; time += Time.deltaTime)
            {
                ScrollRect.normalizedPosition = from + (value - from) * (time / changeTime);
                yield return null;
            }
            ScrollRect.normalizedPosition = value;
        }

        protected void LateUpdate()
        {
            if (_isLaidOut)
            {
                return;
            }
            Vector2 contentSize = Vector2.zero;
            foreach (UIContentElement element in Elements)
            {
                RectTransform rectTransform = (RectTransform)element.GameObject.transform;
                Vector2 size = new Vector2(rectTransform.rect.width + Spacing, rectTransform.rect.height + Spacing);
                rectTransform.anchoredPosition = GetElementPosition(element.DataIndex, size, ref contentSize);
            }
            Content.sizeDelta = contentSize;
            _isLaidOut = true;
            _setUpdateContentSize?.Invoke();
        }

        /// <summary>
        /// Position of an element from its size plus spacing; grows contentSize to cover it.
        /// Elements come in data index order. This one stacks them downwards.
        /// </summary>
        protected virtual Vector2 GetElementPosition(int dataIndex, Vector2 cellSize, ref Vector2 contentSize)
        {
            Vector2 position = new Vector2(0f, -contentSize.y);
            contentSize = new Vector2(Mathf.Max(contentSize.x, cellSize.x), contentSize.y + cellSize.y);
            return position;
        }
    }

    /// <summary>
    /// Vertical list content; the scroll value is the ScrollRect's verticalNormalizedPosition.
    /// </summary>
    public class UIScrollViewContent : UIScrollContentBase
    {
        /// <summary>
        /// Elements are never pooled here, so a removed element is always destroyed whatever
        /// isNeedDestroyWhenDespawn says.
        /// </summary>
        public void Init(string elementPrefabResourcePath, int elementCount, Action<GameObject, int> onInitializeElement,
            Action<GameObject, int> onDestroyElement, Action setUpdateContentSize, Func<int, int> getElementIndexFunc,
            bool isNeedDestroyWhenDespawn)
        {
            InitContent(elementPrefabResourcePath, elementCount, onInitializeElement, onDestroyElement, setUpdateContentSize, getElementIndexFunc);
        }

        public void OnDestroyAllElements()
        {
            Reset();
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
