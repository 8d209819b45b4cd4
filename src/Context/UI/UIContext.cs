/*
 * Sets up the UI context. It registers the singleton UI signal manager and UI model together with
 * the start command. It binds each signal on that manager to the command class that handles it,
 * and it pairs the message box views with their mediators. Because the bound signals are the same
 * singleton instances that views and mediators receive, dispatching one of those signals runs its
 * command.
 */
using com.bribevex.Common;
using com.bribevex.Context.Login.UI;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    public class UIContext : SignalMVCSContext<UIStartSignal>
    {
        /// <summary>
        /// Passes the MonoBehaviour that hosts the context to the base. UIRoot passes itself when
        /// it creates this context.
        /// </summary>
        public UIContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            // Hands the singleton signal manager and model instances, plus UIStartCommand, to the
            // shared binding helper. The CommandBinder lines below bind signals read from these
            // same instances, so a dispatch through any reference to the singleton reaches the
            // bound command.
            this.MapBindings<UISignalManager, UIModel, UIStartCommand>(Singleton<UISignalManager>.Instance,Singleton<UIModel>.Instance);

            //打开UI
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.OpenUISignal)
                         .To<OpenUICommand>();

            //回退到打开之前的Panel
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.BackOpenFormerUIsSignal)
                         .To<BackOpenFormerUIsCommand>();

            //关闭UI
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.CloseUISignal)
                         .To<CloseUICommand>();
                         
            //关闭UI 返回提示
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.CloseUIAndPromptSignal) 
                         .To<CloseUIAndPromptCommand>(); 

            //切换场景之前关闭所有场景
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.CloseAllUIBeforeChangeSceneSignal)
                         .To<CloseAllUIBeforeChangeSceneCommand>();

            //提示信息
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ShowPromptSignal)
                         .To<ShowPromptCommand>();

            //是否显示隐藏UI
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ShowHideAllUISignal)
                         .To<ShowHideAllUICommand>();

            //气泡
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.QiPaoSignal)
                         .To<Game.UI.QiPaoCommand>();
            
            //MessageBoxUI处理
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.OpenMessageBoxSignal)
                         .To<OpenMessageBoxCommand>();
            
            //回到主界面
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ReturnToMainUISignal)   
                         .To<ReturnToMainUICommand>();

            //显示界面3D演员
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ShowUI3DActorSignal)
                         .To<ShowUI3DActorCommand>();
            
            //隐藏界面3D演员
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.HideUI3DActorSignal)
                         .To<HideUI3DActorCommand>();
            
            //刷新经验界面
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.AddExpPromptSignal)
                         .To<AddExpPromptCommand>();
            
            //刷新战力变化界面
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ZhanLiChangePromptSignal)
                         .To<ZhanLiChangePromptCommand>();
            
            //显示或隐藏主界面背景
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ShowOrHideSceneBackgroundSignal)
                         .To<ShowOrHideSceneBackgroundCommand>();
            
            // Pairs each message box view type with its mediator type, so the mediation framework
            // can create the mediator when that view registers. A new message box view needs its
            // own pairing here.
            this.BindUIView<MessageBoxUIView, MessageBoxUIMediator>();
            this.BindUIView<MessageBox1UIView, MessageBox1UIMediator>();
            this.BindUIView<MessageBox2UIView, MessageBox2UIMediator>();
            this.BindUIView<MessageBox3UIView, MessageBox3UIMediator>();
            this.BindUIView<MessageTextBoxUIView, MessageTextBoxUIMediator>();
            this.BindUIView<MessageBoxBuyUIView, MessageBoxBuyUIMediator>();

            this.BindUIView<MessageBoxConnectionUIView, MessageBoxConnectionUIMediator>();
        }
    }
}
