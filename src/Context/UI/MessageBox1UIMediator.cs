/*
 * Mediator for the first message box view: while registered it routes the view's click signal to
 * the shared OnClick handler, and on removal it detaches that handler and clears the
 * trigger-action map.
 */
using com.bribevex.SDK.UI;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.UI {
    public class MessageBox1UIMediator : UIBaseUIMediator {
        [Inject]
        public MessageBox1UIView View { get; set; }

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
