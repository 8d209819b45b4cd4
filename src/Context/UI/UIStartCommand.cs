using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Login.UI;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Start command of UIContext: registers the UI root's canvases (by sorting layer), cameras,
    /// prefab root and fixed elements in UIModel, and the UI definitions in UIDefine.
    /// </summary>
    public class UIStartCommand : UIBaseCommand
    {
        /// <summary>
        /// The view type of every UI that ships.
        /// </summary>
        private static readonly Dictionary<UIDefine.Name, Type> ViewTypes = new Dictionary<UIDefine.Name, Type>
        {
            {UIDefine.Name.Login, typeof(LoginUIView)},
            {UIDefine.Name.MessageBoxUI, typeof(MessageBoxUIView)},
            {UIDefine.Name.MessageBox1UI, typeof(MessageBox1UIView)},
            {UIDefine.Name.MessageBox2UI, typeof(MessageBox2UIView)},
            {UIDefine.Name.MessageBox3UI, typeof(MessageBox3UIView)},
            {UIDefine.Name.MessageBoxBuyUI, typeof(MessageBoxBuyUIView)},
            {UIDefine.Name.MessageBoxConnectionUI, typeof(MessageBoxConnectionUIView)},
            {UIDefine.Name.MessageTextBoxUI, typeof(MessageTextBoxUIView)},
        };

        public override void Execute()
        {
            var root = Model.UICanvasGo.transform;
            foreach (var canvas in root.Find("Canvases").GetComponentsInChildren<Canvas>(true))
            {
                Model.Canvases[canvas.sortingLayerName] = canvas;
            }

            Model.UI2DCamera = root.Find("UI2DCamera").GetComponent<Camera>();
            Model.UI3DCamera = root.Find("UI3DCamera").GetComponent<Camera>();
            Model.UIPrefabRoot = root.Find("UIPrefabRoot");
            Model.TopNotice = root.Find("TopNotice").gameObject.TouchAutoInjectUI(typeof(TopNoticeElementView)) as TopNoticeElementView;
            Model.SceneBackgroundElementView = root.Find("SceneBackground").gameObject
                .TouchAutoInjectUI(typeof(SceneBackgroundElementView)) as SceneBackgroundElementView;
            Model.GuangBoColumn = root.Find("GuangBoColumn").gameObject;

            // Every UI's canvas is cloned under the prefab root.
            foreach (var pair in ViewTypes)
            {
                UIDefine.NameDefineDict[pair.Key] = new KeyValuePair<Type, GameObject>(pair.Value, Model.UIPrefabRoot.gameObject);
            }
        }
    }
}
