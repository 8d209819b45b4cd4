/*
 * Scrolling list whose elements act as toggles, in either single-select or capped multi-select
 * mode. Init stores the callbacks, seeds the multi-select set, and configures the toggle content
 * with OnSetElementToggle as its click callback. It then applies the initial toggles, builds the
 * list and raises the change callback once. Clicks go through OnSetElementToggle, which checks the
 * range and the optional veto function before SetElementToggle updates the selection and fires the
 * change callback. OnGetElementToggle reports the state for an index.
 */
using System;
using System.Collections.Generic;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.Serialization;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// toggle滚动窗口控制类
    /// </summary>
    [Serializable]
    public abstract class UIScrollToggleElementView : UIScrollElementView
    {
        /// <summary>
        /// 多选点中窗口列表
        /// </summary>
        public HashSet<int> MultiSelected;
        /// <summary>
        /// 单选点中窗口，-1代表未点中
        /// </summary>
        public int SingleSelectedIndex => UIToggleWrapContent.SingleSelectedIndex;
        
        /// <summary>
        /// 选择状态变化回调
        /// </summary>
        private Action _onSelectedChanged;
        /// <summary>
        /// 选择前条件判断
        /// </summary>
        private Func<int,bool,bool> _surePreFunc;
        /// <summary>
        /// 最大toggle数量
        /// </summary>
        private int _maxMultiToggleCount;

        /// <summary>
        /// This is null when UIWrapContent is not a UIToggleScrollViewContent, and every toggle
        /// method uses it without a check.
        /// </summary>
        public UIToggleScrollViewContent UIToggleWrapContent => UIWrapContent as UIToggleScrollViewContent;
            
        protected UIScrollToggleElementView(Transform elementViewTransform,EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform,onClickDelegate)
        {
        }
        
        protected void Init(
            Action onSelectedChanged = null,
            bool isSingleToggle = true,
            int defaultSingleSelectedIndex = -1,
            bool singleIsCanAllNoSelect = false,
            Func<int,bool,bool> surePreFunc = null,
            int maxMultiToggleCount = 0,
            List<int> dataIndexs = null,
            bool isNeedDestroyWhenDespawn = false
        )
        {
            _onSelectedChanged = onSelectedChanged;
            _maxMultiToggleCount = maxMultiToggleCount;
            _surePreFunc = surePreFunc;
            // Single mode keeps no set; the selection lives in the content's SingleSelectedIndex.
            if (isSingleToggle)
            {
                MultiSelected = null;
            }
            else
            {
                MultiSelected = new HashSet<int>();
                // Set semantics drop duplicates, so seeding with [2, 2, 5] selects {2, 5}; the
                // seed is not checked against maxMultiToggleCount.
                if (null != dataIndexs)
                {
                    for (int i = 0; i < dataIndexs.Count; i++)
                    {
                        MultiSelected.Add(dataIndexs[i]);
                    }
                }
            }
            
            UIToggleWrapContent.Init(isSingleToggle,OnSetElementToggle,defaultSingleSelectedIndex,singleIsCanAllNoSelect);
            // Pre-selected indices are pushed to the content after UIToggleWrapContent.Init and
            // before the list is built.
            if (null != MultiSelected)
            {
                foreach (int dataIndex in MultiSelected)
                {
                    UIToggleWrapContent.SetToggle(dataIndex,true);
                }
            }
            InitUIWrapContent(null,isNeedDestroyWhenDespawn);
            // Fired once so listeners see the initial selection.
            _onSelectedChanged?.Invoke();
        }

        /// <summary>
        /// 点击toggle回调
        /// </summary>
        protected void OnSetElementToggle(int dataIndex,bool isToggle)
        {
            // Out-of-range indices are ignored, so the veto function only sees valid ones; if it
            // returns false, the change is cancelled.
            if (dataIndex <0 || dataIndex >= ElementCount())
            {
                return;
            }
            
            if(_surePreFunc != null && !_surePreFunc(dataIndex,isToggle))
                return;
            
            SetElementToggle(dataIndex,isToggle);
        }

        protected void SetElementToggle(int dataIndex,bool isToggle)
        {
            if (UIToggleWrapContent.IsSingleToggle)
            {
                // Trace: isToggle false on index 3 sets SingleSelectedIndex to 3. isToggle true
                // sets it to -1, but only when SingleIsCanAllNoSelect is true; otherwise the call
                // returns here.
                if(isToggle && !UIToggleWrapContent.SingleIsCanAllNoSelect)
                    return;
                UIToggleWrapContent.SingleSelectedIndex = isToggle ? -1 : dataIndex;
                // The change callback runs before the content's toggle is set, and when
                // deselecting, SetToggle receives -1.
                _onSelectedChanged?.Invoke();
                UIToggleWrapContent.SetToggle(UIToggleWrapContent.SingleSelectedIndex,true);
            }
            else
            {
                // Multi mode flips membership and ignores isToggle. With a maximum of 2 and {1, 4}
                // selected, clicking 7 does nothing, while clicking 4 removes it. With the default
                // maximum of 0, no index can be added.
                if(MultiSelected.Count >= _maxMultiToggleCount && !MultiSelected.Contains(dataIndex))
                    return;
                if (!MultiSelected.Contains(dataIndex))
                {
                    UIToggleWrapContent.SetToggle(dataIndex,true);
                    MultiSelected.Add(dataIndex);
                    _onSelectedChanged?.Invoke();
                }
                else
                {
                    UIToggleWrapContent.SetToggle(dataIndex,false);
                    MultiSelected.Remove(dataIndex);
                    _onSelectedChanged?.Invoke();
                }
            }
        }

        protected bool OnGetElementToggle(int dataIndex)
        {
            if (dataIndex <0 || dataIndex >= ElementCount())
            {
                return false;
            }
            // Single mode compares against the stored index, so -1 matches no valid index; multi
            // mode checks set membership.
            return UIToggleWrapContent.IsSingleToggle ? dataIndex == UIToggleWrapContent.SingleSelectedIndex : MultiSelected.Contains(dataIndex);
        }
    }
}
