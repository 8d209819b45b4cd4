/*
 * Base for list views backed by a UIMultiSmartScrollViewContent. OnRegister finds that component
 * among the children. Subclasses then call InitUIWrapContent, which hands the component the prefab
 * path, the element count and the overridable callbacks. The remaining methods forward refresh,
 * lookup and scroll-position calls to it. Subclasses supply their data by overriding the virtual
 * hooks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace com.bribevex.Context.UI
{
    public class UIScrollMultiElementView : UIElementView,IUIContentElementView
    {
        public UIMultiSmartScrollViewContent UiMultiWrapContent;
        protected UIScrollMultiElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform,onClickDelegate)
        {
        }
        
        public override void OnRegister()
        {
            // The true argument includes inactive children. Every forwarding method except
            // WaitForFinishInitializeElementAsync uses this field without a null check, so
            // OnRegister must run before them.
            UiMultiWrapContent = Transform.gameObject.GetComponentInChildren<UIMultiSmartScrollViewContent>(true);
        }
        
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="setUpdateContentSize">初始化完成的回调</param>
        protected void InitUIWrapContent(Action setUpdateContentSize = null, bool isReinit = false)
        {
            // The virtual hooks are passed as callbacks, so overrides decide the prefab, the
            // count, the per-element setup and teardown, and the element index.
            UiMultiWrapContent.Init(GetElementPrefabResourcePath(), ElementCount(), OnInitializeElement, OnDestroyElement, 
                setUpdateContentSize, GetElementIndexFunc, isReinit:isReinit);
        }
        
        protected void AddUIWrapContent(int addDataCount = 1)
        {
            // Adds addDataCount entries to the existing content, one by default, without calling
            // Init again.
            UiMultiWrapContent.AddElements(addDataCount);
        }

        public void Reset()
        {
            UiMultiWrapContent.Reset();
        }
        
        /// <summary>
        /// By default the path is empty and ElementCount returns zero; subclasses override both to
        /// describe their list.
        /// </summary>
        public virtual string GetElementPrefabResourcePath()
        {
            return String.Empty;
        }

        public virtual int ElementCount()
        {
            return 0;
        }

        public virtual void OnInitializeElement(GameObject go, int dataIndex)
        {
        }
        
        public IEnumerator WaitForFinishInitializeElementAsync()
        {
            // When no content component was found, the coroutine ends at once instead of waiting.
            if (null == UiMultiWrapContent)
            {
                yield break;
            }
            yield return UiMultiWrapContent.WaitForSetUpdateRectElementAsync();
        }

        public virtual void OnDestroyElement(GameObject go, int dataIndex)
        {
        }

        public virtual int GetElementIndexFunc(int dataIndex)
        {
            return 0;
        }

        /// <summary>
        /// 刷新元素
        /// </summary>
        public void RefreshAll()
        {
            UiMultiWrapContent.RefreshAll();
        }
     
        /// <summary>
        /// 刷新元素
        /// </summary>
        public void Refresh(int dataIndex)
        {
            UiMultiWrapContent.Refresh(dataIndex);
        }

        public UIContentElement GetByDataIndex(int dataIndex)
        {
            return UiMultiWrapContent.GetByDataIndex(dataIndex);
        }

        /// <summary>
        /// 设置scroll的值，根据元素数量值在0-1之间
        /// </summary>
        public void SetScrollbarValue(float value, float changeTime = 0)
        {
            UiMultiWrapContent.SetScrollbarValue(value, changeTime);
        }

        public float GetScrollbarValue()
        {
            return UiMultiWrapContent.GetScrollbarValue();
        }
    }
}
