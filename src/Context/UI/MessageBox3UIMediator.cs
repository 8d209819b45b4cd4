/*
 * Mediator for the third message box, whose cancel control is handled here rather than by the
 * view. Clicking the view's Cancel listener plays the close sound and then dispatches a close
 * request carrying the view's UI name.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.UI {

    public class MessageBox3UIMediator : UIBaseUIMediator {
        [Inject]
        public MessageBox3UIView View { get; set; }

        public override void OnRegister() {
            View.OnClickSignal.AddListener(OnClick);
            // The map is filled before base.OnRegister runs, so it already exists when base
            // registration executes; OnRemove nulls it again after base removal.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action> {
                {View.Cancel,  () => {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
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
