/*
 * Sets up one box entry in a progress row. Refresh sets the box sprite, the caption text and the
 * click handler, and shows or hides the ZhaoMuJiFenEffect object. Refresh can be called again on
 * the same element, because the click delegate is assigned, not added, so each call replaces the
 * previous handler.
 */
using System;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.FuBen
{
    public class UIBoxProgressElement : AutoInjectUI
    {
        #region UIDefine

        [AutoUIInject]
        public Image Box;

        [AutoUIInject("Box")]
        public EventTriggerListener Click;

        [AutoUIInject]
        public Text Count;

        [AutoUIInject("UIFX_ChouKa_BaoXiang_1")]
        public GameObject ZhaoMuJiFenEffect;
        #endregion

        public void Refresh(SpriteId boxSpriteId, bool isShowEffect,string showText, Action clickBox)
        {
            Click.OnClickDelegate = (go,data) =>
            {
                clickBox();
            };
            Box.SetSprite(boxSpriteId);
            Count.text = showText;
            ZhaoMuJiFenEffect.SetActiveSilent(isShowEffect);
            if (isShowEffect)
            {
                // The effect's sorting order is reapplied only when it is shown, after it has been
                // activated.
                ZhaoMuJiFenEffect.GetComponent<SetOrderInLayerComponent>().AutoSet();
            }
        }
    }
}
