/*
 * Declares the UI start signal and a singleton that holds one read-only signal for each UI action.
 * Each signal is typed with the payload its command takes. UIContext binds these same instances to
 * their commands, so views and mediators dispatch on them to run the commands. Because the fields
 * are readonly, they are never replaced after construction, and the bindings keep pointing at live
 * signals.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using strange.extensions.promise.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Carries no payload; UIContext uses this type as the type argument of its base context.
    /// </summary>
    public class UIStartSignal : Signal
    {
    }

    /// <summary>
    /// Being a singleton lets UIContext bind and inject one shared instance, so every holder
    /// dispatches on the same signals.
    /// </summary>
    public class UISignalManager : Singleton<UISignalManager>
    {
        //打开UI
        public readonly Signal<OpenUICommand.CommandParam> OpenUISignal = new Signal<OpenUICommand.CommandParam>();

        //回退到打开之前的Panel
        public readonly Signal<UIDefine.Name> BackOpenFormerUIsSignal = new Signal<UIDefine.Name>();

        //关闭UI
        public readonly Signal<UIDefine.Name> CloseUISignal = new Signal<UIDefine.Name>();

        //关闭UI返回提示
        public readonly Signal<UIDefine.Name> CloseUIAndPromptSignal = new Signal<UIDefine.Name>();

        //切换场景之前关闭所有场景
        public readonly Signal CloseAllUIBeforeChangeSceneSignal = new Signal();

        //是否显示隐藏UI
        public readonly Signal<bool> ShowHideAllUISignal = new Signal<bool>();

        //提示信息
        public readonly Signal<string> ShowPromptSignal = new Signal<string>();

        //气泡
        public readonly Signal<string, Transform> QiPaoSignal = new Signal<string, Transform>();

        //打开MessageBox处理 
        public readonly Signal<OpenMessageBoxCommand.CommandParam> OpenMessageBoxSignal =
            new Signal<OpenMessageBoxCommand.CommandParam>();

        //回到主界面
        public readonly Signal ReturnToMainUISignal = new Signal();

        //显示界面3D演员Controller
        public readonly Signal<IUI3DActorController> ShowUI3DActorSignal = new Signal<IUI3DActorController>();
        
        //隐藏界面3D演员Controller
        public readonly Signal<IUI3DActorController> HideUI3DActorSignal = new Signal<IUI3DActorController>();

        //刷新经验界面
        public readonly Signal<AddExpPromptCommand.CommandParam> AddExpPromptSignal = new Signal<AddExpPromptCommand.CommandParam>();

        //刷新 战力变化界面
        public readonly Signal<ZhanLiChangePromptCommand.CommandParam> ZhanLiChangePromptSignal = new Signal<ZhanLiChangePromptCommand.CommandParam>();
        
        //显示或隐藏主界面场景背景
        public readonly Signal<bool, SpriteId> ShowOrHideSceneBackgroundSignal = new Signal<bool, SpriteId>();
    }
}
