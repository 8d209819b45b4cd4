/*
 * Runs the game's UI layer through its signals in xUnit tests, starting each one from a fresh
 * scene via TestScene.Start. Message box UIs are opened with OpenUISignal, then close, back,
 * show/hide-all, close-all and return-to-main signals are dispatched, and UIModel's active list
 * and cache are checked. Time-based behaviour such as cache expiry, auto-hide and tweens is
 * stepped with EngineHost.RunFor and RunFrames instead of real waiting. Some tests edit a config
 * row through Row before opening so the UI layer reads the changed value.
 */
using System;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The UI signals that open, close, go back, hide/show, close all and return to main,
    /// through the running game (UI root prefab + GameRoot), with the message boxes as screens.
    /// </summary>
    public class UITests
    {
        private static UIModel Model => TestScene.UIModel;

        private static UISignalManager Signals => TestScene.Signals;

        /// <summary>
        /// Every test needs Login active first; later counts, such as two active views in
        /// ShowHideAllUI and Login as the replaced full-screen UI, depend on it.
        /// </summary>
        private static void StartGame()
        {
            TestScene.Start();
            Assert.True(TestScene.IsActive(UIDefine.Name.Login));
        }

        /// <summary>
        /// Returns the row the UI layer looks up for a name; tests change its fields before the
        /// open so the change applies to that open.
        /// </summary>
        private static UIConfig.UIData Row(UIDefine.Name name) => ManagerMediator.ConfigManager.UIConfig.Find(name);

        [Fact]
        public void OpenUI_BindsFieldsAndShowsParams_ClickClosesIntoCache_ReopenReusesView()
        {
            StartGame();
            var right = 0;
            // The second show param is the right-button callback, the third the title and the
            // fourth the tip, as the assertions below read them back.
            var box = TestScene.Open<MessageBoxUIView>(UIDefine.Name.MessageBoxUI, null, (Action)(() => right++), "Title", "Tip");
            Assert.True(box.gameObject.activeInHierarchy);
            Assert.Equal("Title", box.Title.text);
            Assert.Equal("Tip", box.TipText.text);
            // Fields are bound to children by name, so RightBtnName must be the label found under
            // RightButton.
            Assert.Equal("RightButton", box.RightButton.name);
            Assert.Same(box.RightButton.transform, box.RightBtnName.transform.parent);

            // The click runs the callback once and closes the box synchronously; the closed view
            // goes into CachedUIViewDict with the same load state.
            EngineHost.Click(box.RightButton.gameObject);
            Assert.Equal(1, right);
            Assert.False(Model.IsUIActive(UIDefine.Name.MessageBoxUI));
            Assert.Same(box.UILoadState, Model.CachedUIViewDict[UIDefine.Name.MessageBoxUI].UILoadState);
            // The canvas is only deactivated a frame after the close.
            EngineHost.RunFrame();
            Assert.False(box.Canvas.gameObject.activeSelf);

            // Reopening takes the cached view back: the same instance, new params, and the cache
            // entry removed.
            var again = TestScene.Open<MessageBoxUIView>(UIDefine.Name.MessageBoxUI, null, null, "Again");
            Assert.Same(box, again);
            Assert.Equal("Again", again.Title.text);
            Assert.False(Model.CachedUIViewDict.ContainsKey(UIDefine.Name.MessageBoxUI));
        }

        [Fact]
        public void OpenUI_ActiveUIIsShownAgainWithNewParams()
        {
            StartGame();
            var box = TestScene.Open<MessageBoxUIView>(UIDefine.Name.MessageBoxUI, null, null, "One");
            var again = TestScene.Open<MessageBoxUIView>(UIDefine.Name.MessageBoxUI, null, null, "Two");
            Assert.Same(box, again);
            Assert.Equal("Two", box.Title.text);
            // Opening an active UI shows it again with the new params instead of adding a second
            // active entry.
            Assert.Single(Model.ActiveUIViews, state => state.UIName == UIDefine.Name.MessageBoxUI);
        }

        [Fact]
        public void AutoUIInject_MissingChildIsLoggedAndLeftNull()
        {
            StartGame();
            var go = new GameObject("Element");
            new GameObject("Count").transform.SetParent(go.transform);
            // Count is found by its field name; Box looks for "Panel/Box", which does not exist,
            // so it stays null and a log line names both the field and the type.
            var element = (TestElement)go.TouchAutoInjectUI(typeof(TestElement));
            Assert.Null(element.Box);
            Assert.Equal("Count", element.Count.name);
            Assert.Contains(TestScene.Logs, line => line.Contains("Box") && line.Contains("TestElement"));
        }

        private class TestElement : AutoInjectUI
        {
            [AutoUIInject] public Transform Count;
            [AutoUIInject("Panel/Box")] public GameObject Box;
        }

        [Fact]
        public void OpenUI_UnknownNameLogsAndOpensNothing()
        {
            StartGame();
            var count = Model.ActiveUIViews.Count;
            // CreateHuman has no config row, so the open logs a line with that name and the active
            // list keeps its size.
            TestScene.Open<UIView>(UIDefine.Name.CreateHuman);
            Assert.Contains(TestScene.Logs, line => line.Contains("没有配置") && line.Contains("CreateHuman"));
            Assert.Equal(count, Model.ActiveUIViews.Count);
            Assert.False(Model.IsUIActive(UIDefine.Name.CreateHuman));
        }

        [Fact]
        public void OpenUI_PopUpOverPopUpLandsOneLayerHigher()
        {
            StartGame();
            var first = TestScene.Open<UIView>(UIDefine.Name.MessageBoxUI);
            // The second pop-up goes on Overlay_1, one layer above the first one's Overlay_Normal,
            // under a Canvas of its own with AutoSetSortingLayerComponent added.
            var second = TestScene.Open<UIView>(UIDefine.Name.MessageBox3UI);
            Assert.Equal("Overlay_Normal", first.Canvas.sortingLayerName);
            Assert.Equal("Overlay_1", second.Canvas.sortingLayerName);
            Assert.Same(second.Canvas.transform, second.transform.parent);
            Assert.NotNull(second.GetComponent<AutoSetSortingLayerComponent>());
        }

        [Fact]
        public void CloseUI_ClosesActiveOnly_CacheExpiresAndDisposes()
        {
            StartGame();
            var box = TestScene.Open<UIView>(UIDefine.Name.MessageBox3UI);
            // Closing a UI that is not open changes nothing.
            Signals.CloseUISignal.Dispatch(UIDefine.Name.MessageBox1UI);
            Assert.True(Model.IsUIActive(UIDefine.Name.MessageBox3UI));

            Signals.CloseUISignal.Dispatch(UIDefine.Name.MessageBox3UI);
            Assert.False(Model.IsUIActive(UIDefine.Name.MessageBox3UI));
            // 60 s cache type + 30 s for the one open; the cache is checked every 10 s.
            var cached = Model.CachedUIViewDict[UIDefine.Name.MessageBox3UI];
            Assert.Equal(ManagerMediator.SystemTimeManager.GetCurrentRunTimeBySeconds() + 90, cached.DestroyTimeInSeconds, 1);
            // At 80 s the 90 s destroy time has not come; after 105 s both it and the next cache
            // check have passed. Unity's overloaded == makes the destroyed view compare equal to
            // null.
            EngineHost.RunFor(80, 0.5f);
            Assert.True(null != box);
            EngineHost.RunFor(25, 0.5f);
            Assert.False(Model.CachedUIViewDict.ContainsKey(UIDefine.Name.MessageBox3UI));
            Assert.True(null == box);
        }

        [Fact]
        public void AutoHideTime_ClosesByItself()
        {
            StartGame();
            // With a 2 s AutoHideTime the UI is still active at 1.5 s and closed by 2.5 s.
            Row(UIDefine.Name.MessageBox2UI).AutoHideTime = 2;
            TestScene.Open<UIView>(UIDefine.Name.MessageBox2UI);
            EngineHost.RunFor(1.5f);
            Assert.True(Model.IsUIActive(UIDefine.Name.MessageBox2UI));
            EngineHost.RunFor(1f);
            Assert.False(Model.IsUIActive(UIDefine.Name.MessageBox2UI));
        }

        [Fact]
        public void HideTween_PlaysBeforeTheCanvasGoesInactive()
        {
            StartGame();
            var box = TestScene.Open<UIView>(UIDefine.Name.MessageBox1UI);
            // A 1 s hide tween delays the canvas deactivation: halfway the scale is shrinking
            // toward 0 and the canvas is still active; after 1.1 s the scale is 0 and the canvas
            // is off.
            var tween = box.gameObject.AddComponent<UIHideTween>();
            tween.Duration = 1;
            Signals.CloseUISignal.Dispatch(UIDefine.Name.MessageBox1UI);
            EngineHost.RunFor(0.5f);
            Assert.True(box.Canvas.gameObject.activeSelf);
            Assert.InRange(box.transform.localScale.x, 0.3f, 0.7f);
            EngineHost.RunFor(0.6f);
            Assert.False(box.Canvas.gameObject.activeSelf);
            Assert.Equal(0, box.transform.localScale.x, 3);
        }

        [Fact]
        public void ActorGroups_PlayTimeAndStopOnHide()
        {
            StartGame();
            var box = TestScene.Open<UIView>(UIDefine.Name.MessageBox1UI);
            var child = new GameObject("Group");
            child.transform.SetParent(box.transform);
            var group = child.AddComponent<TweenGroup>();
            var tween = child.AddComponent<TweenBase>();
            tween.Delay = 0.5f;
            tween.Duration = 1;
            box.RefreshUIActorGroup();
            // The group time is delay plus duration: 0.5 + 1 = 1.5 s.
            Assert.Equal(1.5f, box.GetUIActorGroupTime());
            var added = new GameObject("Added");
            var addedTween = added.AddComponent<TweenBase>();
            // Passing a group that lives outside the view adds it too, so PerformUIActorGroup
            // starts both tweens.
            box.RefreshUIActorGroup(added.AddComponent<TweenGroup>());
            box.PerformUIActorGroup();
            Assert.True(tween.IsPlaying);
            Assert.True(addedTween.IsPlaying);
            EngineHost.RunFor(1f);
            // After 1 s the tween is 0.5 s into its 1 s run, so the scale sits near the middle.
            Assert.InRange(child.transform.localScale.x, 0.4f, 0.6f);
            Signals.CloseUISignal.Dispatch(UIDefine.Name.MessageBox1UI);
            // Closing stops the group's tweens at once, with no frame run.
            Assert.False(tween.IsPlaying);
        }

        [Fact]
        public void BackOpenFormerUIs_ReopensTheReplacedFullScreenUI()
        {
            StartGame();
            // As a FullScreen UI, MessageBox1UI replaces Login, which is recorded in
            // FullScreenUINames.
            Row(UIDefine.Name.MessageBox1UI).Type = UIDefine.OpenType.FullScreen;
            TestScene.Open<UIView>(UIDefine.Name.MessageBox1UI);
            Assert.False(Model.IsUIActive(UIDefine.Name.Login));
            Assert.Equal(new[] { UIDefine.Name.Login }, Model.FullScreenUINames);

            // Going back closes MessageBox1UI, reopens Login with IsBackOpen set, and removes it
            // from the list.
            Signals.BackOpenFormerUIsSignal.Dispatch(UIDefine.Name.MessageBox1UI);
            EngineHost.RunFrames(2);
            Assert.False(Model.IsUIActive(UIDefine.Name.MessageBox1UI));
            Assert.True(Model.GetActiveUI(UIDefine.Name.Login).IsBackOpen);
            Assert.Empty(Model.FullScreenUINames);

            // A UI that CanBackOpenTo refuses is not reopened.
            TestScene.Open<UIView>(UIDefine.Name.MessageBox1UI);
            // The recorded name is swapped so the back step closes MessageBox1UI and reopens
            // nothing, leaving no active UI.
            Model.FullScreenUINames[0] = UIDefine.Name.MsgBoxGetAloneV2;
            Signals.BackOpenFormerUIsSignal.Dispatch(UIDefine.Name.MessageBox1UI);
            EngineHost.RunFrames(2);
            Assert.Empty(Model.ActiveUIViews);
        }

        [Fact]
        public void ShowHideAllUI_ChangesEveryActiveAndCachedView()
        {
            StartGame();
            TestScene.Open<UIView>(UIDefine.Name.MessageBoxUI);
            Signals.ShowHideAllUISignal.Dispatch(false);
            // The two active views are Login and MessageBoxUI; hiding sets alpha 0 and stops
            // raycast blocking on each.
            Assert.Equal(2, Model.ActiveUIViews.Count);
            foreach (var state in Model.ActiveUIViews)
            {
                Assert.Equal(0, state.UIView.GetComponent<CanvasGroup>().alpha);
                Assert.False(state.UIView.IsBlocksRaycasts);
            }
            Signals.ShowHideAllUISignal.Dispatch(true);
            Assert.All(Model.ActiveUIViews, state => Assert.Equal(1, state.UIView.GetComponent<CanvasGroup>().alpha));
            Assert.All(Model.ActiveUIViews, state => Assert.True(state.UIView.IsBlocksRaycasts));

            // A UI closed into the cache while hidden is shown again with the rest.
            TestScene.Open<UIView>(UIDefine.Name.MessageTextBoxUI);
            Signals.ShowHideAllUISignal.Dispatch(false);
            Signals.CloseUISignal.Dispatch(UIDefine.Name.MessageTextBoxUI);
            Signals.ShowHideAllUISignal.Dispatch(true);
            var box = TestScene.Open<MessageTextBoxUIView>(UIDefine.Name.MessageTextBoxUI);
            Assert.Equal(1, box.GetComponent<CanvasGroup>().alpha);
            // The reopened view's Quit button still closes it, so hiding and reshowing left its
            // input working.
            EngineHost.Click(box.Quit.gameObject);
            Assert.False(Model.IsUIActive(UIDefine.Name.MessageTextBoxUI));
        }

        [Fact]
        public void CloseAllUIBeforeChangeScene_EmptiesActiveAndFlaggedCache()
        {
            StartGame();
            // With this flag false, the cached MessageBox2UI survives the scene change, while
            // MessageBoxUI, still active, is closed and destroyed.
            Row(UIDefine.Name.MessageBox2UI).IsRecyleImmediatelyOnChangeScene = false;
            var kept = TestScene.Open<UIView>(UIDefine.Name.MessageBox2UI);
            Signals.CloseUISignal.Dispatch(UIDefine.Name.MessageBox2UI);
            var dropped = TestScene.Open<UIView>(UIDefine.Name.MessageBoxUI);
            Signals.CloseAllUIBeforeChangeSceneSignal.Dispatch();
            // One frame lets Unity destroy the dropped view before the null checks.
            EngineHost.RunFrame();
            Assert.Empty(Model.ActiveUIViews);
            Assert.Equal(new[] { UIDefine.Name.MessageBox2UI }, Model.CachedUIViewDict.Keys);
            Assert.True(null == dropped);
            Assert.True(null != kept);
        }

        [Fact]
        public void ReturnToMainUI_ClosesEveryActiveUI()
        {
            StartGame();
            TestScene.Open<UIView>(UIDefine.Name.MessageBoxUI);
            TestScene.Open<UIView>(UIDefine.Name.MessageBox3UI);
            // Every active UI is closed, Login included; MessageBoxUI and MessageBox3UI go into
            // the cache rather than being destroyed.
            Signals.ReturnToMainUISignal.Dispatch();
            Assert.Empty(Model.ActiveUIViews);
            Assert.True(Model.CachedUIViewDict.ContainsKey(UIDefine.Name.MessageBoxUI));
            Assert.True(Model.CachedUIViewDict.ContainsKey(UIDefine.Name.MessageBox3UI));
        }
    }
}
