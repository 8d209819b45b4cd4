using System;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// List content whose elements toggle on click. A click calls onSetElementToggle(dataIndex,
    /// whether the element is on now); the caller decides and shows the result with SetToggle.
    /// An element shows its state by activating its child "Selected", if it has one.
    /// </summary>
    public class UIToggleScrollViewContent : UIScrollViewContent
    {
        /// <summary>
        /// Selected element in single mode, -1 when none.
        /// </summary>
        public int SingleSelectedIndex { get; set; } = -1;

        public bool IsSingleToggle { get; private set; }

        public bool SingleIsCanAllNoSelect { get; private set; }

        private Action<int, bool> _onSetElementToggle;
        private readonly HashSet<int> _multiToggled = new HashSet<int>();

        public void Init(bool isSingleToggle, Action<int, bool> onSetElementToggle, int defaultSingleSelectedIndex, bool singleIsCanAllNoSelect)
        {
            IsSingleToggle = isSingleToggle;
            _onSetElementToggle = onSetElementToggle;
            SingleSelectedIndex = defaultSingleSelectedIndex;
            SingleIsCanAllNoSelect = singleIsCanAllNoSelect;
            _multiToggled.Clear();
        }

        /// <summary>
        /// In single mode turning an element on selects it alone (-1 turns all off).
        /// </summary>
        public void SetToggle(int dataIndex, bool isToggle)
        {
            if (IsSingleToggle)
            {
                if (isToggle || SingleSelectedIndex == dataIndex)
                {
                    SingleSelectedIndex = isToggle ? dataIndex : -1;
                }
            }
            else if (isToggle)
            {
                _multiToggled.Add(dataIndex);
            }
            else
            {
                _multiToggled.Remove(dataIndex);
            }
            foreach (UIContentElement element in Elements)
            {
                ShowToggle(element);
            }
        }

        private bool IsToggle(int dataIndex)
        {
            return IsSingleToggle ? dataIndex == SingleSelectedIndex : _multiToggled.Contains(dataIndex);
        }

        private void ShowToggle(UIContentElement element)
        {
            Transform selected = element.GameObject.transform.Find("Selected");
            if (null != selected)
            {
                selected.gameObject.SetActive(IsToggle(element.DataIndex));
            }
        }

        protected override void OnCreateElement(UIContentElement element)
        {
            ShowToggle(element);
            element.GameObject.TouchComponent<EventTriggerListener>().OnClickDelegate += (go, eventData) =>
                _onSetElementToggle?.Invoke(element.DataIndex, IsToggle(element.DataIndex));
        }
    }
}
