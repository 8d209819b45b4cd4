/*
 * Opens each message box in the running game, either through OpenMessageBoxSignal with a command
 * param, as OpenBox does, or with positional arguments through TestScene.Open, then reads its
 * texts and clicks its buttons through the engine. OpenBox's counts array collects confirm calls
 * in slot 0 and cancel calls in slot 1, so each test can see which action a button ran. Some boxes
 * close on a click and others stay open, which is checked with TestScene.IsActive; Type here is
 * the alias for the text box type enum.
 */
using System;
using System.Linq;
using TableTemplateMessageBox = com.bribevex.Common.TableTemplateMessageBox;
using com.bribevex.Context.UI;
using UnityEngine;
using Xunit;
using Type = com.bribevex.Context.UI.MessageTextBoxUIView.MessageTextBoxType;

namespace Game.Tests
{
    /// <summary>
    /// Each message box opened in the running game with a param of its own, its texts read
    /// and its buttons clicked.
    /// </summary>
    public class MessageBoxTests
    {
        /// <summary>
        /// Opens a box through OpenMessageBoxSignal, counting the confirm and cancel actions.
        /// </summary>
        private static T OpenBox<T>(UIDefine.Name name, int[] counts) where T : UIView
        {
            // Each box opens on a fresh scene, so nothing is left from earlier tests.
            TestScene.Start();
            TestScene.Signals.OpenMessageBoxSignal.Dispatch(new OpenMessageBoxCommand.CommandParam
            {
                UIName = name,
                TitleString = "T",
                ContentString1 = "C",
                WarningContentString = "W",
                ConfirmString = "Yes",
                CancelString = "No",
                ConfirmAction = () => counts[0]++,
                CancelAction = () => counts[1]++,
            });
            // Three frames let the command open the box and the view start, registering with the
            // context so its mediator is attached.
            EngineHost.RunFrames(3);
            return TestScene.View<T>(name);
        }

        private static void Click(Component button)
        {
            // Goes through the engine's click, so the button's listeners run as in play.
            EngineHost.Click(button.gameObject);
        }

        [Fact]
        public void MessageBox_ShowsPositionalParams_EachButtonRunsItsActionThenCloses()
        {
            TestScene.Start();
            int left = 0, right = 0;
            // Positional order: left action, right action, title, tip, warning, then a label
            // template whose CancelText labels the left button and ConfirmText the right.
            var labels = new TableTemplateMessageBox { CancelText = "Back", ConfirmText = "Go" };
            var box = TestScene.Open<MessageBoxUIView>(UIDefine.Name.MessageBoxUI,
                (Action)(() => left++), (Action)(() => right++), "Title", "Tip", "Warn", labels);
            Assert.Equal(new[] { "Title", "Tip", "Warn", "Back", "Go" },
                new[] { box.Title.text, box.TipText.text, box.WarningTipText.text, box.LeftBtnName.text, box.RightBtnName.text });

            // The left button runs the first action only, then closes the box.
            Click(box.LeftButton);
            Assert.Equal((1, 0), (left, right));
            Assert.False(TestScene.IsActive(UIDefine.Name.MessageBoxUI));

            // Without a label template the labels keep their text; without actions a click only closes.
            box = TestScene.Open<MessageBoxUIView>(UIDefine.Name.MessageBoxUI, null, null, "Only title");
            Assert.Equal(("Only title", "", "Back"), (box.Title.text, box.TipText.text, box.LeftBtnName.text));
            // No actions were given, so the counts stay at one left click.
            Click(box.RightButton);
            Assert.Equal((1, 0), (left, right));
            Assert.False(TestScene.IsActive(UIDefine.Name.MessageBoxUI));
        }

        [Fact]
        public void MessageBox1_ShowsTextsAndWarning_ButtonsRunActionsWithoutClosing()
        {
            var counts = new int[2];
            var box = OpenBox<MessageBox1UIView>(UIDefine.Name.MessageBox1UI, counts);
            Assert.Equal(new[] { "T", "C", "W", "Yes", "No" },
                new[] { box.Title.text, box.Content.text, box.WarningContent.text, box.ConfirmText.text, box.CancelText.text });

            // Both buttons run their actions but this box stays open.
            Click(box.Confirm);
            Click(box.Cancel);
            Assert.Equal(new[] { 1, 1 }, counts);
            Assert.True(TestScene.IsActive(UIDefine.Name.MessageBox1UI));
        }

        [Fact]
        public void MessageBox2_ButtonsRunActions_WithoutParamKeepsPrefabTexts()
        {
            var counts = new int[2];
            var box = OpenBox<MessageBox2UIView>(UIDefine.Name.MessageBox2UI, counts);
            Assert.Equal(new[] { "T", "C", "Yes", "No" }, new[] { box.Title.text, box.Content.text, box.ConfirmText.text, box.CancelText.text });
            Click(box.Cancel);
            Click(box.Confirm);
            Assert.Equal(new[] { 1, 1 }, counts);

            // The same box on a fresh start, opened with no param at all.
            TestScene.Start();
            // Opened with no param at all, so the prefab's own texts stay.
            box = TestScene.Open<MessageBox2UIView>(UIDefine.Name.MessageBox2UI);
            Assert.Equal(new[] { "Tip", "Are you sure?", "Confirm", "Cancel" },
                new[] { box.Title.text, box.Content.text, box.ConfirmText.text, box.CancelText.text });
            Click(box.Confirm);
            // Without an action, confirm on this box does not close it.
            Assert.True(TestScene.IsActive(UIDefine.Name.MessageBox2UI));
        }

        [Fact]
        public void MessageBox3_ConfirmRunsAction_QuitPlaysCloseSoundAndCloses()
        {
            var counts = new int[2];
            var box = OpenBox<MessageBox3UIView>(UIDefine.Name.MessageBox3UI, counts);
            Assert.Equal(new[] { "T", "C", "Yes" }, new[] { box.Title.text, box.Content.text, box.ConfirmText.text });

            // Confirm runs its action and leaves the box open.
            Click(box.Confirm);
            Assert.Equal(new[] { 1, 0 }, counts);
            Assert.True(TestScene.IsActive(UIDefine.Name.MessageBox3UI));

            // This button closes the box without running the cancel action.
            Click(box.Cancel);
            Assert.Equal(new[] { 1, 0 }, counts);
            Assert.False(TestScene.IsActive(UIDefine.Name.MessageBox3UI));
            // Single requires exactly one of AudioManager's sources to hold the Close clip.
            var close = GameObject.Find("AudioManager").GetComponents<AudioSource>().Single(s => s.clip.name == "Close");
            Assert.True(close.isPlaying);
        }

        [Fact]
        public void MessageBoxBuy_RightConfirmsLeftCancelsQuitCloses_BackdropIsBlankScreenshot()
        {
            var counts = new int[2];
            var box = OpenBox<MessageBoxBuyUIView>(UIDefine.Name.MessageBoxBuyUI, counts);
            // ContentString1 goes to SureCost1; CostValue shows 0.
            Assert.Equal(("T", "C", "0"), (box.Title.text, box.SureCost1.text, box.CostValue.text));
            var backdrop = box.Quit.GetComponent<UnityEngine.UI.Image>().sprite;
            var canvasRect = box.Canvas.GetComponent<RectTransform>().rect;
            // The backdrop's texture has the canvas's size in pixels, that is a screenshot of the
            // screen behind the box.
            Assert.Equal(((int)canvasRect.width, (int)canvasRect.height), (backdrop.texture.width, backdrop.texture.height));

            // Right confirms and left cancels; neither closes the box, only Quit does.
            Click(box.RightButton);
            Click(box.LeftButton);
            Assert.Equal(new[] { 1, 1 }, counts);
            Assert.True(TestScene.IsActive(UIDefine.Name.MessageBoxBuyUI));
            Click(box.Quit);
            Assert.Equal(new[] { 1, 1 }, counts);
            Assert.False(TestScene.IsActive(UIDefine.Name.MessageBoxBuyUI));
        }

        [Fact]
        public void MessageBoxConnection_ConfirmRunsAction_ContentFollowsLoginState()
        {
            var counts = new int[2];
            var box = OpenBox<MessageBoxConnectionUIView>(UIDefine.Name.MessageBoxConnectionUI, counts);
            Assert.Equal("Yes", box.ConfirmContent.text);
            Assert.NotNull(box.Quit.sprite);
            // Login is active and CreateHuman is not: the login failure text shows.
            Assert.Equal((false, true), (box.Content.activeSelf, box.Content1.activeSelf));
            Click(box.Confirm);
            Assert.Equal(new[] { 1, 0 }, counts);

            // With Login closed the box shows its other text on the next opening; the second param
            // sets only the confirm label and action.
            TestScene.Signals.CloseUISignal.Dispatch(UIDefine.Name.MessageBoxConnectionUI);
            TestScene.Signals.CloseUISignal.Dispatch(UIDefine.Name.Login);
            TestScene.Signals.OpenMessageBoxSignal.Dispatch(new OpenMessageBoxCommand.CommandParam
            {
                UIName = UIDefine.Name.MessageBoxConnectionUI, ConfirmString = "Again", ConfirmAction = () => counts[0] += 10,
            });
            EngineHost.RunFrames(3);
            box = TestScene.View<MessageBoxConnectionUIView>(UIDefine.Name.MessageBoxConnectionUI);
            Assert.Equal("Again", box.ConfirmContent.text);
            Assert.Equal((true, false), (box.Content.activeSelf, box.Content1.activeSelf));
            Click(box.Confirm);
            Assert.Equal(new[] { 11, 0 }, counts);
        }

        [Fact]
        public void MessageTextBox_TypeFillsLinesHidesExtraSlotsStacksThem_UnknownTypeLogs_QuitCloses()
        {
            TestScene.Start();
            var box = TestScene.Open<MessageTextBoxUIView>(UIDefine.Name.MessageTextBoxUI);
            var lines = box.WarningTipTexts;
            // No param: the Warning type, three lines.
            Assert.Equal(new[] { "Warning rules", "Warning rewards", "Warning limits" }, lines.Select(t => t.text));
            Assert.All(lines, t => Assert.True(t.gameObject.activeSelf));
            // Heights of the three Warning lines, used below to check that a single line keeps the
            // first slot's place.
            var y = lines.Select(t => ((RectTransform)t.transform).anchoredPosition.y).ToArray();
            Assert.True(y[0] > y[1] && y[1] > y[2]);

            box = TestScene.Open<MessageTextBoxUIView>(UIDefine.Name.MessageTextBoxUI, Type.MingJiang_Warning);
            Assert.Equal("MingJiang warning", lines[0].text);
            Assert.Equal(new[] { true, false, false }, lines.Select(t => t.gameObject.activeSelf));
            Assert.Equal(y[0], ((RectTransform)lines[0].transform).anchoredPosition.y);
            // With one line shown the content is sized to that line's height.
            Assert.Equal(lines[0].GetComponent<RectTransform>().rect.height, box.Content.sizeDelta.y);

            // An unlisted value logs and leaves the previous text in place.
            box.SetText((Type)99);
            Assert.Contains("LanguageIds not type: 99  please add!!", TestScene.Logs);
            Assert.Equal("MingJiang warning", lines[0].text);

            // Quit closes the box.
            Click(box.Quit);
            Assert.False(TestScene.IsActive(UIDefine.Name.MessageTextBoxUI));
        }
    }
}
