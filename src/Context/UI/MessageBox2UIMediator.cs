/*
 * Mediator for the second message box view: while registered it routes the view's click signal to
 * OnClick, and on removal it detaches the handler and clears the trigger-action map.
 */
using com.bribevex.SDK.UI;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.UI {
    public class MessageBox2UIMediator : UIBaseUIMediator {
        [Inject]
        public MessageBox2UIView View { get; set; }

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
