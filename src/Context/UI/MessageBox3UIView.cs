/*
 * Single-button message box: InitAfterShow writes the title, the content and the confirm label
 * from the OpenMessageBoxCommand parameter and binds Confirm to its ConfirmAction.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.UI {

    public class MessageBox3UIView : UIBaseUIView {
        [AutoUIInject("Panel/Title/Text")]
        public Text Title;
        [AutoUIInject("Panel/Content")]
        public Text Content;
        [AutoUIInject("Panel/Confirm/Text")]
        public Text ConfirmText;
        [AutoUIInject("Panel/Confirm")]
        public EventTriggerListener Confirm;
        /// <summary>
        /// Bound to the top-level "Quit" object rather than to a panel button; the mediator gives
        /// it its close behaviour, and this view sets no text or delegate on it.
        /// </summary>
        [AutoUIInject("Quit")]
        public EventTriggerListener Cancel;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            var openParam = ShowParams.GetParam<OpenMessageBoxCommand.CommandParam>();
            // Without a parameter, no text or delegate is set.
            if (openParam == null)
            {
                return;
            }
            Title.text = openParam.TitleString;
            Content.text = openParam.ContentString1;
            ConfirmText.text = openParam.ConfirmString;
            Confirm.OnClickDelegate = (go, data) =>
            {
                openParam.ConfirmAction();
            };
        }
    }
}
