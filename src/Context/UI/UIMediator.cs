using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using strange.extensions.mediation.impl;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Base of the UI mediators. A click on a button listed in ViewEventTriggerActions goes to the
    /// view's OnClick, which dispatches OnClickSignal to OnClick here, which runs the action.
    /// </summary>
    public class UIMediator : Mediator
    {
        private UIView _view;

        protected Dictionary<EventTriggerListener, Action> ViewEventTriggerActions { get; set; }

        protected UISignalManager UISignalManager
        {
            get { return Singleton<UISignalManager>.Instance; }
        }

        /// <summary>
        /// Subclasses fill ViewEventTriggerActions before calling this.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            _view = GetComponent<UIView>();
            if (null == _view)
            {
                return;
            }

            _view.OnClickSignal.AddListener(OnClick);
            if (null == ViewEventTriggerActions)
            {
                return;
            }

            foreach (var listener in ViewEventTriggerActions.Keys)
            {
                if (null != listener)
                {
                    listener.OnClickDelegate = _view.OnClick;
                }
            }
        }

        public override void OnRemove()
        {
            base.OnRemove();
            if (null != _view)
            {
                _view.OnClickSignal.RemoveListener(OnClick);
            }
        }

        protected void OnClick(EventTriggerListener listener)
        {
            Action action;
            if (null == listener || null == ViewEventTriggerActions
                || !ViewEventTriggerActions.TryGetValue(listener, out action) || null == action)
            {
                return;
            }

            action();
        }
    }
}
