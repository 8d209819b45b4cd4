/*
 * Exercises UI signals and views in a booted game: each test calls TestScene.Start, dispatches
 * signals through the shared UISignalManager and reads results back from the shared UIModel or
 * from the views themselves. Prompt text is read through Notice, which returns null while the top
 * notice is hidden, so a null result means nothing is on screen. Tests that check destroyed
 * objects advance the engine with EngineHost.RunFrame first, because Unity's Object.Destroy only
 * takes effect at the end of the frame.
 */
using System.Collections;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.Game.FuBen;
using com.bribevex.Context.Game.GuangBo;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Prompts, bubbles, scene background, broadcast, box element and 3D actor previews in
    /// the running game.
    /// </summary>
    public class PromptTests
    {
        /// <summary>
        /// Expression-bodied, so every access reads TestScene again and reaches the instances of
        /// the most recently started scene.
        /// </summary>
        private static UIModel Model => TestScene.UIModel;

        private static UISignalManager Signals => TestScene.Signals;

        /// <summary>
        /// Gives the text only while the top notice object is active; text left behind in a hidden
        /// notice yields null.
        /// </summary>
        private static string Notice => Model.TopNotice.gameObject.activeSelf ? Model.TopNotice.txt_content.text : null;

        [Fact]
        public void ShowPrompt_ShowsTextInTopNotice()
        {
            TestScene.Start();
            // Right after start the top notice is hidden.
            Assert.Null(Notice);
            Signals.ShowPromptSignal.Dispatch("Hello");
            Assert.Equal("Hello", Notice);
        }

        [Fact]
        public void CloseUIAndPrompt_ClosesTheUIThenPromptsLanguageText()
        {
            TestScene.Start();
            TestScene.Open<MessageBox2UIView>(UIDefine.Name.MessageBox2UI);
            // The view is deactivated but stays in CachedUIViewDict, so closing hides it rather
            // than destroying it; the prompt that follows is a fixed language text, not the UI
            // name.
            Signals.CloseUIAndPromptSignal.Dispatch(UIDefine.Name.MessageBox2UI);
            Assert.False(TestScene.IsActive(UIDefine.Name.MessageBox2UI));
            Assert.True(Model.CachedUIViewDict.ContainsKey(UIDefine.Name.MessageBox2UI));
            Assert.Equal("This feature is not open yet", Notice);
        }

        [Fact]
        public void ExpAndCombatPromptsShowTheirValues()
        {
            TestScene.Start();
            // Worked values: AddExp 50 is shown as "EXP +50", and a change from 1200 to 1350 shows
            // both numbers with an arrow between them.
            Signals.AddExpPromptSignal.Dispatch(new AddExpPromptCommand.CommandParam { AddExp = 50 });
            Assert.Equal("EXP +50", Notice);
            Signals.ZhanLiChangePromptSignal.Dispatch(new ZhanLiChangePromptCommand.CommandParam { OldZhanLi = 1200, NewZhanLi = 1350 });
            Assert.Equal("Combat power 1200 -> 1350", Notice);
        }

        [Fact]
        public void QiPao_ShowsTextUnderTransform_GuideEffectDestroyedOnHide()
        {
            TestScene.Start();
            // The bubble is built as a child named "QiPao" under the transform passed with the
            // signal, so a bare GameObject is enough to stand as the head.
            var head = new GameObject("Head").transform;
            Signals.QiPaoSignal.Dispatch("Hi!", head);
            Assert.Equal("Hi!", head.Find("QiPao").GetComponentInChildren<Text>().text);

            var box = TestScene.Open<MessageBox2UIView>(UIDefine.Name.MessageBox2UI);
            // A guide effect is opened under the box and stored in BeginnerGuideView; closing the
            // UI deactivates it and clears the reference at once.
            var guide = ManagerMediator.UIDynamicEffectManager.Open(UIDynamicEffectName.QiPao, box.transform);
            box.BeginnerGuideView = guide;
            Signals.CloseUISignal.Dispatch(UIDefine.Name.MessageBox2UI);
            Assert.False(guide.Active);
            Assert.Null(box.BeginnerGuideView);
            // The effect object is still under the box until the frame ends, so Find only returns
            // null after RunFrame.
            EngineHost.RunFrame();
            Assert.Null(box.transform.Find("QiPao"));
        }

        [Fact]
        public void SceneBackground_ShowsBothHalves_KeepsRightWhenMissing_Hides()
        {
            TestScene.Start();
            var background = Model.SceneBackgroundElementView;
            // Only the left sprite id is passed; for the main background the right half comes out
            // as MainSceneBackgroundRight.
            Signals.ShowOrHideSceneBackgroundSignal.Dispatch(true, SpriteId.MainSceneBackgroundLeft);
            Assert.True(background.gameObject.activeSelf);
            Assert.Equal(("MainSceneBackgroundLeft", "MainSceneBackgroundRight"), (background.BackgroundLeft.sprite.name, background.BackgroundRight.sprite.name));

            // Switching to the battle left half leaves the right half as the main one set before.
            Signals.ShowOrHideSceneBackgroundSignal.Dispatch(true, SpriteId.BattleSceneBackgroundLeft);
            Assert.Equal(("BattleSceneBackgroundLeft", "MainSceneBackgroundRight"), (background.BackgroundLeft.sprite.name, background.BackgroundRight.sprite.name));

            // When hiding, the sprite id is ignored: the background is deactivated and the left
            // sprite stays the battle one.
            Signals.ShowOrHideSceneBackgroundSignal.Dispatch(false, SpriteId.MainSceneBackgroundLeft);
            Assert.False(background.gameObject.activeSelf);
            Assert.Equal("BattleSceneBackgroundLeft", background.BackgroundLeft.sprite.name);
        }

        [Fact]
        public void GuangBo_StopHidesTheColumn_ShowingAUIPlaysIt()
        {
            TestScene.Start();
            var column = Model.GuangBoColumn;
            // Stopping the broadcast hides the column, and opening any UI afterwards shows it
            // again.
            Singleton<GuangBoModel>.Instance.StopGuangBo();
            Assert.False(column.activeSelf);
            TestScene.Open<MessageBox2UIView>(UIDefine.Name.MessageBox2UI);
            Assert.True(column.activeSelf);
        }

        [Fact]
        public void BoxProgressElement_ShowsSpriteTextAndEffect_ClickRunsAction()
        {
            TestScene.Start();
            // The element is created under the login canvas, which is the canvas its effect takes
            // its sorting from.
            var canvas = Model.GetActiveUI(UIDefine.Name.Login).Canvas;
            var element = Model.InitUIView<UIBoxProgressElement>("UI/FuBen/UIBoxProgressElement", canvas.transform);
            var clicks = 0;
            element.Refresh(SpriteId.BoxNormal, true, "3/5", () => clicks++);
            Assert.Equal(("BoxNormal", "3/5"), (element.Box.sprite.name, element.Count.text));
            Assert.True(element.ZhaoMuJiFenEffect.activeSelf);
            var effectCanvas = element.ZhaoMuJiFenEffect.GetComponent<Canvas>();
            Assert.True(effectCanvas.overrideSorting);
            // The effect canvas overrides sorting on the parent's layer one order higher; for
            // example, a parent order of 5 gives the effect 6.
            Assert.Equal((canvas.sortingLayerName, canvas.sortingOrder + 1), (effectCanvas.sortingLayerName, effectCanvas.sortingOrder));

            EngineHost.Click(element.Box.gameObject);
            Assert.Equal(1, clicks);
            // Refresh replaces the click action instead of adding one: the count goes from 1 to
            // 11, where keeping both actions would give 1 + 1 + 10 = 12.
            element.Refresh(SpriteId.BoxOpened, false, "5/5", () => clicks += 10);
            Assert.Equal("BoxOpened", element.Box.sprite.name);
            Assert.False(element.ZhaoMuJiFenEffect.activeSelf);
            EngineHost.Click(element.Box.gameObject);
            Assert.Equal(11, clicks);
        }

        /// <summary>
        /// Minimal view for the 3D actor tests: GetActorShow supplies the RawImage the base class
        /// fills with the actor camera's texture, and Actor exposes the base ActorController cast
        /// to the manager's type.
        /// </summary>
        private class ActorView : UIBaseUIView
        {
            public RawImage ActorShow;

            public ActorObjectManager.ActorController Actor => ActorController as ActorObjectManager.ActorController;

            protected override RawImage GetActorShow()
            {
                // Creates the RawImage on the first call and hands back the same one afterwards.
                return ActorShow ?? (ActorShow = new GameObject("ActorShow").AddComponent<RawImage>());
            }
        }

        [Fact]
        public void UI3DActor_ViewGetsActorCameraAndTexture_HidingReleasesThem()
        {
            TestScene.Start();
            const UIDefine.Name name = UIDefine.Name.MessageBox2UI;
            // Remaps MessageBox2UI to ActorView with the prefab root as its prefab, so opening
            // that name builds an ActorView.
            UIDefine.NameDefineDict[name] = new System.Collections.Generic.KeyValuePair<System.Type, GameObject>(typeof(ActorView), Model.UIPrefabRoot.gameObject);
            var view = TestScene.Open<ActorView>(name);
            var camera = Model.UI3DActorCameras[name];
            // Each UI gets its own actor camera offset up from UI3DCamera by 20 units per enum
            // value of the name; for example, a value of 3 puts it 60 units higher.
            Assert.Equal(Model.UI3DCamera.transform.position + Vector3.up * 20 * (int)name, camera.transform.position);
            Assert.NotNull(camera.transform.Find("UI3DLight").GetComponent<UnityEngine.Light>());
            // The camera renders into the same texture the view's RawImage displays.
            Assert.Same(camera.targetTexture, view.ActorShow.texture);

            var anchor = new GameObject("Anchor").transform;
            anchor.localPosition = new Vector3(0, 1, 5);
            // Showing by numeric id parents the actor under the UI's camera at the anchor's local
            // position and activates the RawImage.
            Run(view, view.ShowUI3DActorAsync(anchor, 1));
            var byId = view.Actor.ActorGameObject;
            Assert.Same(camera.transform, byId.transform.parent);
            Assert.Equal(new Vector3(0, 1, 5), byId.transform.localPosition);
            Assert.True(view.ActorShow.gameObject.activeSelf);

            // Showing by path destroys the previous actor; Unity's overloaded == reports destroyed
            // objects as null, which is why == null is used instead of Assert.Null.
            Run(view, view.ShowUI3DActorAsync(anchor, "UI/Actor/Model_1"));
            Assert.True(byId == null);
            var byPath = view.Actor.ActorGameObject;
            Assert.Same(camera.transform, byPath.transform.parent);

            // Closing the UI destroys the actor, clears the controller and texture, and removes
            // the camera entry; the camera object itself is gone only after the next frame.
            Signals.CloseUISignal.Dispatch(name);
            Assert.True(byPath == null);
            Assert.Null(view.Actor);
            Assert.Null(view.ActorShow.texture);
            Assert.False(Model.UI3DActorCameras.ContainsKey(name));
            EngineHost.RunFrame();
            Assert.True(camera == null);
        }

        /// <summary>
        /// Starts the routine on the given MonoBehaviour and advances three frames, which is what
        /// these tests allow the actor loads to take.
        /// </summary>
        private static void Run(MonoBehaviour host, IEnumerator routine)
        {
            host.StartCoroutine(routine);
            EngineHost.RunFrames(3);
        }

        [Fact]
        public void ShowAndHideUI3DActorSignals_ShowAndHideSceneTank()
        {
            TestScene.Start();
            var tank = new SceneTankActorController("UI/Actor/Model_1", null);
            var instantiate = tank.InstantiateAsync(false, ManagerMediator.UIModelPreloadedPrefabPoolManager, PrefabPoolManager.PrefabPriority.High);
            // Drains the instantiate enumerator synchronously, so the tank's GameObject exists
            // before the signals are dispatched.
            while (instantiate.MoveNext())
            {
            }
            Model.SceneTankActorController = tank;

            // The hide and show signals toggle the active state of the tank stored in the model.
            Signals.HideUI3DActorSignal.Dispatch(tank);
            Assert.False(tank.ActorGameObject.activeSelf);
            Signals.ShowUI3DActorSignal.Dispatch(tank);
            Assert.True(tank.ActorGameObject.activeSelf);
        }
    }
}
