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
        protected Dictionary<EventTriggerListener, Action> ViewEventTriggerActions { get; set; }

        protected UISignalManager UISignalManager
        {
            get { return Singleton<UISignalManager>.Instance; }
        }

        /// <summary>
        /// Subclasses add OnClick to the view's OnClickSignal and fill ViewEventTriggerActions
        /// before calling this.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            if (null == ViewEventTriggerActions)
            {
                return;
            }

            var view = GetComponent<UIView>();
            foreach (var listener in ViewEventTriggerActions.Keys)
            {
                listener.OnClickDelegate = view.OnClick;
            }
        }

        protected void OnClick(EventTriggerListener listener)
        {
            Action action;
            if (null != ViewEventTriggerActions && ViewEventTriggerActions.TryGetValue(listener, out action))
            {
                action();
            }
        }
    }
}
