/*
 * Fills a confirm/cancel message box from the OpenMessageBoxCommand parameter passed with the show
 * call. After the base show setup, InitAfterShow copies the title, content, warning and button
 * strings into the bound Text components. It then wires the two buttons to the parameter's confirm
 * and cancel actions.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.UI {

    public class MessageBox1UIView : UIBaseUIView {
        [AutoUIInject("Panel/Title/Text")]
        public Text Title;
        [AutoUIInject("Panel/Content")]
        public Text Content;
        [AutoUIInject("Panel/WarningContent")]
        public Text WarningContent;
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
            // Without a parameter, the box keeps whatever texts and click delegates it already
            // had.
            if (openParam == null)
            {
                return;
            }
            Title.text = openParam.TitleString;
            Content.text = openParam.ContentString1;
            WarningContent.text = openParam.WarningContentString;
            ConfirmText.text = openParam.ConfirmString;
            CancelText.text = openParam.CancelString;
            
            // The lambdas capture openParam, so each click runs the actions of the parameter from
            // the latest show.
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
