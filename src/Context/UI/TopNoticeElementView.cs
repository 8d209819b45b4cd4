/*
 * A top notice row whose image, text and listener fields are filled in by AutoUIInject. Only the
 * content text is set here.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class TopNoticeElementView : AutoInjectUI
    {
        //添加字段时候需要修改 prefab
        #region field
        
        [AutoUIInject] public Image img_icon;
        [AutoUIInject] public Image img_border;
        [AutoUIInject] public Image img_zhenYing;
        [AutoUIInject] public Text txt_name;
        [AutoUIInject] public Text txt_vip;
        [AutoUIInject] public Text txt_content;
        [AutoUIInject] public EventTriggerListener JionButton;

        #endregion
        
        /// <summary>
        /// Sets the text before activating the object, so the row becomes visible with the new
        /// content already in place.
        /// </summary>
        public void InitUiInfo(string content)
        {
            txt_content.text = content;
            gameObject.SetActiveSilent(true);
        }
    }
}
