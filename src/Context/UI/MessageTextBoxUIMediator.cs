/*
 * Connects the text box view to the UI signals by listening for the view's click signal and
 * mapping the Quit trigger to a close request that carries the view's UI name.
 */
namespace com.bribevex.Context.UI
{
    using System;
    using System.Collections.Generic;
    using strange.extensions.injector.api;
    using UnityEngine;

    public class MessageTextBoxUIMediator : UIBaseUIMediator
    {
        [Inject]
        public MessageTextBoxUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            // Filled before base.OnRegister() runs and set back to null on removal.
            ViewEventTriggerActions = new Dictionary<SDK.UI.EventTriggerListener, Action>
            {
                {View.Quit, () => { UISignalManager.CloseUISignal.Dispatch(View.UIName); }}
            };


            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
