/*
 * Confirm/cancel dialog like the first message box, but with no warning line. InitAfterShow reads
 * the OpenMessageBoxCommand parameter from the show parameters and writes the title, the content
 * and both button labels. It then points the Confirm and Cancel listeners at the parameter's
 * ConfirmAction and CancelAction.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.UI {

    public class MessageBox2UIView : UIBaseUIView {
        [AutoUIInject("Panel/Title/Text")]
        public Text Title;
        [AutoUIInject("Panel/Content")]
        public Text Content;
        [AutoUIInject("Panel/Confirm/Text")]
        public Text ConfirmText;
        [AutoUIInject("Panel/Cancel/Text")]
        public Text CancelText;
        [AutoUIInject("Panel/Confirm")]
        public EventTriggerListener Confirm;
        [AutoUIInject("Panel/Cancel")]
        public EventTriggerListener Cancel;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            var openParam = ShowParams.GetParam<OpenMessageBoxCommand.CommandParam>();
            // A missing parameter leaves all texts and click delegates untouched.
            if (openParam == null)
            {
                return;
            }
            Title.text = openParam.TitleString;
            Content.text = openParam.ContentString1;
            ConfirmText.text = openParam.ConfirmString;
            CancelText.text = openParam.CancelString;
            // Each show assigns new delegates, so the actions from an earlier parameter no longer
            // fire.
            Confirm.OnClickDelegate = (go, data) =>
            {
                openParam.ConfirmAction();
            };
            Cancel.OnClickDelegate = (go, data) =>
            {
                openParam.CancelAction();
            };
        }
    }
}
