/*
 * Base classes for UI parts that are plain objects wrapped around a Transform. UIElementView
 * stores the transform, its RectTransform and a click delegate. The two scroll subclasses look up
 * a scroll content component in OnRegister and pass it their overridable prefab path, element
 * count and per-element setup and teardown callbacks. They then forward refresh, scroll position
 * and wait calls to that component. OnRegister must run before InitUIWrapContent or any forwarding
 * method, because the content field stays null until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine.UI;
using Light = com.bribevex.SDK.Light;
using System.Runtime.CompilerServices;

namespace com.bribevex.Context.UI
{
    [Serializable]
    public abstract class UIElementView : IUIElementView
    {
        public Transform Transform{get;private set;}
        public RectTransform RectTransform{get; private set;}

        public EventTriggerListener.PointerDelegate OnClickDelegate {get;private set;}

        /// <summary>
        /// GetComponent finds no RectTransform on a plain Transform, and RectTransform then stays
        /// null. A null transform makes this constructor throw.
        /// </summary>
        protected UIElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
        {
            Transform = elementViewTransform;
            RectTransform = elementViewTransform.GetComponent<RectTransform>();
            OnClickDelegate = onClickDelegate;
        }
        
        /// <summary>
        /// Empty hook. Both scroll subclasses override it to find their content component.
        /// </summary>
        public virtual void OnRegister()
        {
            
        }
    }




    [Serializable]
    public abstract class UIScrollElementView : UIElementView,IUIContentElementView
    {
        /// <summary>
        /// Set by OnRegister to the first UIScrollViewContent on this object or its active
        /// children. It is null before OnRegister runs.
        /// </summary>
        protected UIScrollViewContent UIWrapContent;

        protected UIScrollElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }
        
        public override void OnRegister()
        {
            UIWrapContent = Transform.gameObject.GetComponentInChildren<UIScrollViewContent>();
        }
        
        #region View

        /// <summary>
        /// Reads the overridden prefab path and element count once, at call time, and registers the
        /// element callbacks. The sixth argument is left null, where the map variant passes
        /// GetElementIndexFunc.
        /// </summary>
        protected void InitUIWrapContent(Action setUpdateContentSize = null, bool isNeedDestroyWhenDespawn = false)
        {
            UIWrapContent.Init(
                GetElementPrefabResourcePath(), 
                ElementCount(), 
                OnInitializeElement, 
                OnDestroyElement, 
                setUpdateContentSize,
                null, 
                isNeedDestroyWhenDespawn);
        }

        /// <summary>
        /// Requires the component found in OnRegister to be a UISmartScrollViewContent; the cast
        /// throws for any other UIScrollViewContent type.
        /// </summary>
        protected void AddUIWrapContent(int addDataCount = 1)
        {
            ((UISmartScrollViewContent)UIWrapContent).AddElements(addDataCount);
        }

        #endregion

        #region Function
        
        public void Reset()
        {
            UIWrapContent.Reset();
        }

        /// <summary>
        /// Subclasses override the path and the count that InitUIWrapContent reads. The defaults
        /// give an empty path and zero elements.
        /// </summary>
        public virtual string GetElementPrefabResourcePath()
        {
            return string.Empty;
        }

        public virtual int ElementCount()
        {
            return 0;
        }

        /// <summary>
        /// Passed to the content as its per-element setup callback, with the element's data index.
        /// Subclasses bind their data here.
        /// </summary>
        public virtual void OnInitializeElement(GameObject go, int dataIndex)
        {
        
        }

        public IEnumerator WaitForFinishInitializeElementAsync()
        {
            if (null == UIWrapContent)
            {
                yield return null;
            }
            // Yields the content's own wait enumerator, so the caller's coroutine resumes only
            // when that enumerator finishes.
            yield return UIWrapContent.WaitForSetUpdateRectElementAsync();
        }

        public virtual void OnDestroyElement(GameObject go, int elementIndex)
        {
        
        }
        
        public void DestroyAll()
        {
            UIWrapContent.OnDestroyAllElements();
        }

        public void RefreshAll()
        {
            UIWrapContent.RefreshAll();
        }

        public void Refresh(int dataIndex)
        {
            UIWrapContent.Refresh(dataIndex);
        }

        public UIContentElement GetByDataIndex(int dataIndex)
        {
            return UIWrapContent.GetByDataIndex(dataIndex);
        }
        
        public void SetScrollbarValue(float value, float changeTime = 0f)
        {
            UIWrapContent.SetScrollbarValue(value, changeTime);
        }

        public float GetScrollbarValue()
        {
            return UIWrapContent.GetScrollbarValue();
        }
        #endregion
    }




    /// <summary>
    /// Works like UIScrollElementView but over UIMapScrollViewContent, with two-axis Vector2 scroll
    /// values and an index function. The class is not abstract, but its constructor is protected,
    /// so only subclasses can create it.
    /// </summary>
    public class UIScrollMapElementView : UIElementView,IUIContentElementView
    {
        public UIMapScrollViewContent UIMapWrapContent;
        

        protected UIScrollMapElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }
        
        public override void OnRegister()
        {
            // Takes the first UIMapScrollViewContent on this object or its active children. The
            // field is public, so other code can reach the content directly.
            UIMapWrapContent = Transform.gameObject.GetComponentInChildren<UIMapScrollViewContent>();

        }
        
        #region View
            
        protected void InitUIWrapContent(Action setUpdateContentSize = null)
        {
            // Unlike the list variant, this passes GetElementIndexFunc to Init and has no
            // destroy-on-despawn flag.
            UIMapWrapContent.Init(GetElementPrefabResourcePath(), 
                                  ElementCount(), 
                                  OnInitializeElement, 
                                  OnDestroyElement, 
                                  setUpdateContentSize,
                                  GetElementIndexFunc);
        }

        protected void OnValueChangedAddListener(UnityEngine.Events.UnityAction<Vector2> onValueChanged)
        {
            // Adds the listener straight to the content's ScrollRect, so OnRegister must have
            // found the content first.
            UIMapWrapContent.ScrollRect.onValueChanged.AddListener(onValueChanged);
        }

        #endregion

        #region Function

        public virtual string GetElementPrefabResourcePath()
        {
            return string.Empty;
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
            if (null == UIMapWrapContent)
            {
                // Ends the coroutine at once when no content was found; otherwise it waits on the
                // content's enumerator.
                yield break;
            }
            yield return UIMapWrapContent.WaitForSetUpdateRectElementAsync();
        }
        
        public virtual void OnDestroyElement(GameObject go, int dataIndex)
        {
        
        }



        /// <summary>
        /// Passed to Init as the index function. The default maps every data index to 0.
        /// </summary>
        public virtual int GetElementIndexFunc(int dataIndex)
        {
            return 0;
        }
        
        public void SetScrollbarValue(Vector2 value, float changeTime = 0f)
        {
            UIMapWrapContent.SetScrollbarValue(value, changeTime);
        }

        public Vector2 GetScrollbarValue()
        {
            return UIMapWrapContent.GetScrollbarValue();
        }
        
        #endregion
    }
}
