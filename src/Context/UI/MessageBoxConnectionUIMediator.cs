/*
 * Mediator for the connection message box: during registration it attaches OnClick to the view's
 * click signal, and after base removal it detaches the handler and clears the trigger-action map.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.UI {
    public class MessageBoxConnectionUIMediator : UIBaseUIMediator {
        [Inject]
        public MessageBoxConnectionUIView View { get; set; }

        public override void OnRegister() {
            View.OnClickSignal.AddListener(OnClick);
            base.OnRegister();
        }

        public override void OnRemove() {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
