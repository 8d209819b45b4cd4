/*
 * Connection dialog with one confirm button and two alternative content blocks. InitAfterShow
 * blurs the background first. Then, if an OpenMessageBoxCommand parameter is present, it sets the
 * button label and ConfirmAction and chooses which content block is visible from which UIs are
 * currently active.
 */
using com.bribevex.SDK;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI {

    public class MessageBoxConnectionUIView : UIBaseUIView {
        [AutoUIInject]
        public Image Quit;
        [AutoUIInject("Panel/Confirm")]
        public EventTriggerListener Confirm;
        [AutoUIInject("Panel/Confirm/Text")]
        public Text ConfirmContent;
        [AutoUIInject("Panel/Content")]
        public GameObject Content;
        [AutoUIInject("Panel/Content1")]
        public GameObject Content1;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            
            // This runs before the parameter check, so the blur appears even when no parameter was
            // given.
            ImageHelper.SetBlurScreenShot(Quit, RectTransform);

            var openParam = ShowParams.GetParam<OpenMessageBoxCommand.CommandParam>();
            if (openParam == null)
            {
                return;
            }
            ConfirmContent.text = openParam.ConfirmString;
            Confirm.OnClickDelegate = (go, data) =>
            {
                openParam.ConfirmAction();
            };
            //连接失败 - 登录
            bool loginState = Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.Login) && !Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.CreateHuman);
            GameObjectHelper.SetActiveSilent(Content, !loginState);
            GameObjectHelper.SetActiveSilent(Content1, loginState);
        }
    }
}
