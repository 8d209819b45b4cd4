/*
 * Purchase confirmation dialog. InitAfterShow takes the OpenMessageBoxCommand parameter and binds
 * RightButton to its ConfirmAction and LeftButton to its CancelAction. It shows the title, puts
 * the parameter's first content string into the SureCost1 label, and finally applies a blurred
 * screenshot behind the dialog. Closing through Quit is handled by the mediator.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI {

    public class MessageBoxBuyUIView : UIBaseUIView {
        [AutoUIInject("Quit")]
        public EventTriggerListener Quit;
        [AutoUIInject("Panel/LeftButton")]
        public EventTriggerListener LeftButton;
        [AutoUIInject("Panel/RightButton")]
        public EventTriggerListener RightButton;
        [AutoUIInject("Panel/Title/Text")]
        public LinkImageText Title;
        
        
        /// <summary>
        /// Nested under the currency icon inside the cost row.
        /// </summary>
        [AutoUIInject("Panel/CostValue/CurrencyIcon/SureCost1")]
        public LinkImageText SureCost1;
        [AutoUIInject("Panel/CostValue/CurrencyIcon")]
        public Image CurrencyIcon;
        [AutoUIInject("Panel/CostValue")]
        public LinkImageText CostValue;
        [AutoUIInject("Panel/CostValue/SureCost2")]
        public LinkImageText SureCost2;
        [AutoUIInject("Panel/WarningTipText")]
        public LinkImageText WarningTipText;
        
         protected override void InitAfterShow()
        {
            base.InitAfterShow();
            var openParam = ShowParams.GetParam<OpenMessageBoxCommand.CommandParam>();
            // Returning here also skips the blur, so a show without a parameter gets no blurred
            // background.
            if (openParam == null)
            {
                 return;
             }
            RightButton.OnClickDelegate = ( go, data) =>
            {
                openParam.ConfirmAction();
            };
            LeftButton.OnClickDelegate = ( go, data) =>
            {
                openParam.CancelAction();
            };
            
            Title.text = openParam.TitleString;
            SureCost1.text = openParam.ContentString1;
            
            // Quit's own Image is the target of the blurred screenshot, and the canvas
            // RectTransform is passed as the second argument.
            ImageHelper.SetBlurScreenShot(Quit.GetComponent<Image>(), Canvas.GetComponent<RectTransform>());
        }
    }
}
