/*
 * Mediator for the purchase confirmation box. Besides routing the click signal to OnClick, it maps
 * the view's Quit listener to closing this UI by name, with no sound, unlike the third message
 * box.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.UI {

    public class MessageBoxBuyUIMediator : UIBaseUIMediator {
        [Inject]
        public MessageBoxBuyUIView View { get; set; }

        public override void OnRegister() {
            View.OnClickSignal.AddListener(OnClick);
            // The map is built before base registration and cleared again in OnRemove after base
            // removal.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action> {
                {View.Quit,  () => {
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
