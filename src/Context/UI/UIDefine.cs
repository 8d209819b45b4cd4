using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// UI ids and what each one is made of; UIStartCommand fills NameDefineDict.
    /// </summary>
    public static class UIDefine
    {
        /// <summary>
        /// UI ids. The value also places the UI's 3D actor camera (20 units per id).
        /// </summary>
        public enum Name
        {
            Login,
            CreateHuman,
            SceneLoading,
            GameStoryOptionDialogView,
            Achievement_GetRulsePopUp,
            AchievementTargetShowView,
            MsgBoxGetAloneV2,
            MsgBoxGetSameV2,
            MsgBoxEvolutionLine,
            MsgBoxSelectionGift,
            MessageBoxUI,
            MessageBox1UI,
            MessageBox2UI,
            MessageBox3UI,
            MessageBoxBuyUI,
            MessageBoxConnectionUI,
            MessageTextBoxUI,
        }

        /// <summary>
        /// A FullScreen UI replaces the FullScreen UI under it; a PopUp opens over what is there.
        /// </summary>
        public enum OpenType
        {
            FullScreen,
            PopUp,
        }

        /// <summary>
        /// UI id -> (view component type, parent under which the UI's canvas is cloned).
        /// </summary>
        public static Dictionary<Name, KeyValuePair<Type, GameObject>> NameDefineDict { get; } =
            new Dictionary<Name, KeyValuePair<Type, GameObject>>();
    }
}
