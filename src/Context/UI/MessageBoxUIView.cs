/*
 * Fills a two-button message box from its positional show parameters each time it is shown. It
 * reads two click callbacks, a title, a tip and a warning line, plus an optional template that
 * supplies the button labels.
 */
namespace com.bribevex.Context.UI
{
    using System;
    using com.bribevex.Common;
    using com.bribevex.SDK.UI;
    using UnityEngine.UI;

    /// <summary>
    /// 消息框界面视图
    /// </summary>
    public class MessageBoxUIView : UIBaseUIView
    {
        [AutoUIInject("Panel/LeftButton")]
        public EventTriggerListener LeftButton;

        [AutoUIInject("Panel/RightButton")]
        public EventTriggerListener RightButton;

        [AutoUIInject("Panel/Title/Text")]
        public Text Title;

        [AutoUIInject("Panel/TipText")]
        public Text TipText;

        [AutoUIInject("Panel/WarningTipText")]
        public Text WarningTipText;

        [AutoUIInject("Panel/LeftButton/Text")]
        public Text LeftBtnName;

        [AutoUIInject("Panel/RightButton/Text")]
        public Text RightBtnName;

        public Action LeftButtonClickAction;

        public Action RightButtonClickAction;


        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            Init();
        }

        private void Init()
        {

            // Parameter order is fixed: 0 left action, 1 right action, 2 title, 3 tip, 4 warning,
            // 5 template. A missing entry falls back to null or an empty string.
            LeftButtonClickAction = ShowParams.GetParam<Action>(0,null);
            RightButtonClickAction = ShowParams.GetParam<Action>(1, null);

            Title.text = ShowParams.GetParam(2,string.Empty);
            TipText.text = ShowParams.GetParam(3, string.Empty);
            WarningTipText.text = ShowParams.GetParam(4, string.Empty);

            TableTemplateMessageBox tableTemplateMessageBox = ShowParams.GetParam<TableTemplateMessageBox>(5, null);
            //template messagebox is null, ignore
            if (tableTemplateMessageBox == null)
            {
                // Without a template the button labels keep whatever text they already had.
                return;
            }

            // The left button shows the template's cancel text and the right button its confirm
            // text.
            LeftBtnName.text = tableTemplateMessageBox.CancelText;
            RightBtnName.text = tableTemplateMessageBox.ConfirmText;
        }
    }
}
