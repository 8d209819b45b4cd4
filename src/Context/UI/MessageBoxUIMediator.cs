/*
 * Mediator for the general two-button message box. It maps LeftButton and RightButton to handlers
 * that first run the view's optional per-button click action and then dispatch a close request for
 * this UI. Every press of either button therefore closes the box, whether or not an action was
 * supplied.
 */
using System.Collections.Generic;
using SimpleJSON;
using com.bribevex.Backend;
using com.bribevex.Common;
using com.bribevex.Context.UI.BagUI;
using com.bribevex.Context.UI.MainUI;
using com.bribevex.Context.UI.ShopMallUI;
using com.bribevex.SDK.UI;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.UI {

    public class MessageBoxUIMediator : UIBaseUIMediator {
        [Inject]
        public MessageBoxUIView View { get; set; }

        public override void OnRegister() {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action> {
                {View.LeftButton,  () => {
                    // The action is invoked before the close request is dispatched; a null action
                    // is simply skipped.
                    if (View.LeftButtonClickAction != null)
                    {
                        View.LeftButtonClickAction();
                    }
                    
                    UISignalManager.CloseUISignal.Dispatch(View.UIName);
                }},
                {View.RightButton,  () => {
                    if (View.RightButtonClickAction != null)
                    {
                        View.RightButtonClickAction();
                    }
                    
                    UISignalManager.CloseUISignal.Dispatch(View.UIName);
                }},
                
            };

            base.OnRegister();
        }

        public override void OnRemove() {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
