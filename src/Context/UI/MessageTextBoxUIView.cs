/*
 * Shows a scrollable block of localized text chosen by a MessageTextBoxType passed as the first
 * show parameter. The type maps to a language id, and the localized string is split on '|'. Each
 * piece goes into one of a fixed set of warning text slots, unused slots are hidden, and the
 * content is restacked vertically. SetText is public, so the text can also be switched while the
 * view is open.
 */
namespace com.bribevex.Context.UI
{
    using System;
    using System.Collections.Generic;
    using com.bribevex.Common;
    using com.bribevex.SDK;
    using com.bribevex.SDK.UI;
    using UnityEngine;
    using UnityEngine.UI;


    public class MessageTextBoxUIView : UIBaseUIView
    {
        public enum MessageTextBoxType
        {
            CenterCity,
            Warning,
            MingJiang_Warning,
            ZhuangJiaConster_Warning,
            BossMaQiNuo_Warning,
            TankZhiHuan,
            NvShen,
            JiFenDuiHuan,
            World,
            YuanShuai,
            ZhenYing,
            TeJiZhiHuan,
            FanJiZhan,
            BeiSai,
            KuaFuSai,
            ZhanDiRanking,
            TuanXiao,
            JiaLiNingGuiZeShuoMing,
            JiaLiNingChanLiangAdd,
            BattlefieldAdviser,
            QuartetForHegemony,
        }

        /// <summary>
        /// Several types share an id: CenterCity, YuanShuai and ZhenYing all map to 44025, so they
        /// show the same text. A type missing here is logged, and the slots are left untouched.
        /// </summary>
        public static Dictionary<MessageTextBoxType, int> LanguageIds = new Dictionary<MessageTextBoxType, int>()
        {
            {MessageTextBoxType.CenterCity, 44025},
            {MessageTextBoxType.Warning, 44007},
            {MessageTextBoxType.MingJiang_Warning, 44008},
            {MessageTextBoxType.ZhuangJiaConster_Warning, 44010},
            {MessageTextBoxType.BossMaQiNuo_Warning, 44009},
            {MessageTextBoxType.TankZhiHuan, 44011},
            {MessageTextBoxType.NvShen, 44015},
            {MessageTextBoxType.JiFenDuiHuan, 44012},
            {MessageTextBoxType.World, 44013},
            {MessageTextBoxType.YuanShuai, 44025},
            {MessageTextBoxType.ZhenYing, 44025},
            {MessageTextBoxType.TeJiZhiHuan, 44017},
            {MessageTextBoxType.FanJiZhan, 44022},
            {MessageTextBoxType.BeiSai, 44018},
            {MessageTextBoxType.KuaFuSai, 44019},
            {MessageTextBoxType.ZhanDiRanking, 44023},
            {MessageTextBoxType.TuanXiao, 44024},
            {MessageTextBoxType.JiaLiNingGuiZeShuoMing, 44026},
            {MessageTextBoxType.JiaLiNingChanLiangAdd, 44027},
            {MessageTextBoxType.BattlefieldAdviser, 44028},
            {MessageTextBoxType.QuartetForHegemony, 44033},
        };

        [AutoUIInject]
        public EventTriggerListener Quit;

        [AutoUIInject("Panel/Scroll View/Viewport/Content")]
        public RectTransform Content;

        /// <summary>
        /// SetText fills these slots in array order, and their count, not the number of pieces,
        /// bounds its loop.
        /// </summary>
        [AutoUIInject("Panel/Scroll View/Viewport/Content/WarningTipText?", 0,2)]
        public Text[] WarningTipTexts;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            // Without a parameter at index 0, the view falls back to the Warning type.
            var type = ShowParams.GetParam(0, MessageTextBoxType.Warning);

            SetText(type);
        }

        public void SetText(MessageTextBoxType type)
        {
            if (LanguageIds.ContainsKey(type) == false)
            {
                LogManager.LogError("LanguageIds not type: ", type, "  please add!!");
                return;
            }
             
            // For example, pieces "a|b|c" with four slots fill and show slots 0 to 2 and hide slot
            // 3. Pieces beyond the slot count are dropped.
            string[] contents = LanguageManager.ToContent(LanguageIds[type]).Split('|');
            for (int i = 0; i < WarningTipTexts.Length; i++)
            {
                if (i < contents.Length)
                {
                    LanguageManager.SetText(WarningTipTexts[i], contents[i]);
                }
                GameObjectHelper.SetActiveSilent(WarningTipTexts[i].gameObject, i < contents.Length);
            }
            // Restacks the children after their visibility has changed.
            RectTransformHelper.SortChildrenPositionVertically(Content, true);
        }
    }
}
