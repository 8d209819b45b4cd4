using System;
using com.bribevex.Common;
using com.bribevex.Context.Game;
using com.bribevex.Context.Game.Brick;
using com.bribevex.Context.Game.Login;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The IoC rules the game's start and UI rest on: cross-context bindings and view mediation.
    /// </summary>
    public class IocTests
    {
        [Fact]
        public void CrossContextBindings_AreSeenByEveryContext()
        {
            TestScene.Start();

            Assert.Same(Singleton<CommonManager>.Instance, LoginRoot.Instance.Context.InjectionBinder.GetInstance<CommonManager>());
            Assert.Same(UnitySDKManager.Instance, UIRoot.Instance.Context.InjectionBinder.GetInstance<UnitySDKManager>());
            IGSService service = GameRoot.Instance.Context.InjectionBinder.GetInstance<IGSService>();
            Assert.Same(service, BrickRoot.Instance.Context.InjectionBinder.GetInstance<IGSService>());
        }

        [Fact]
        public void MediatedView_IsInjectedByItsContextThenRegistered_AndRemovedWhenDestroyed()
        {
            TestScene.Start();
            int lefts = 0;
            MessageBoxUIView view = TestScene.Open<MessageBoxUIView>(UIDefine.Name.MessageBoxUI, (Action)(() => lefts++), null, "title", "tip", "");
            MessageBoxUIMediator mediator = view.GetComponent<MessageBoxUIMediator>();

            // UISignalManager is bound only in UIContext, the context that binds this view's mediator.
            Assert.Same(TestScene.Signals, view.SignalManager);
            Assert.Same(view, mediator.View);
            Assert.Same(TestScene.UIModel, mediator.Model);

            Object.Destroy(view);
            EngineHost.RunFrame();
            EventTriggerListener clicked = null;
            view.OnClickSignal.AddListener(listener => clicked = listener);
            EngineHost.Click(view.LeftButton.gameObject);

            // The click still reaches the view's signal, but the removed mediator no longer acts on it.
            Assert.Same(view.LeftButton, clicked);
            Assert.Equal(0, lefts);
        }
    }
}
