/*
 * Boots the game through TestScene.Start and checks, from captured log lines and singletons, that
 * startup runs its steps in a fixed order and reaches the login UI, or stops before any context
 * starts when the UI root is missing.
 */
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context;
using com.bribevex.Context.Game;
using com.bribevex.Context.Game.Brick;
using com.bribevex.Context.Game.GuangBo;
using com.bribevex.Context.Game.Login;
using com.bribevex.Context.Game.Player;
using com.bribevex.Context.Game.Scene;
using com.bribevex.Context.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The start of the game through the real GameRoot.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void Start_RunsInUnityOrderAndReachesLogin()
        {
            GameRoot root = TestScene.Start();

            Assert.True(TestScene.IsActive(UIDefine.Name.Login));
            Assert.Equal(Entrance.Game, ContextEntranceUtils.Entrance);
            Assert.Same(root, ContextEntranceUtils.EntranceRoot);
            Assert.NotNull(root.Context);
            string[] order = { "InjectFix: no patch", "CommonManager.Instance.Init", "IdiomSDKManager.InitID", "GuangBoStartCommand",
                "LoginStartCommand", "PlayerStartCommand", "SceneStartCommand", "BrickStartCommand", "InitLoginAsync", "getdata success" };
            // Index of the first log line starting with each expected text; -1 means that step
            // never logged.
            int[] at = System.Array.ConvertAll(order, line => TestScene.Logs.FindIndex(log => log.StartsWith(line)));
            Assert.DoesNotContain(-1, at);
            // Sorting leaves the array unchanged only if the indices rise, that is, if the steps
            // ran in the listed order.
            Assert.Equal(at.OrderBy(i => i), at);
            // The five context models are registered in exactly this order.
            Assert.Equal(new IContextModel[] { Singleton<GuangBoModel>.Instance, Singleton<LoginModel>.Instance, Singleton<PlayerModel>.Instance,
                Singleton<SceneModel>.Instance, Singleton<BrickModel>.Instance }, ContextUtils.AllModelSingletons);
        }

        [Fact]
        public void Start_WithoutUIRoot_LogsErrorAndStartsNoContext()
        {
            // Without a UI root the login is never reached, so Start is given a frame limit of
            // 120.
            GameRoot root = TestScene.Start(withUIRoot: false, maxFrames: 120);

            Assert.Contains("无法找到UICanvasGo", TestScene.Logs);
            Assert.Null(root.Context);
            Assert.Null(Object.FindObjectOfType<LoginRoot>());
            Assert.False(TestScene.IsActive(UIDefine.Name.Login));
            // The error stops startup before the common manager's init is logged.
            Assert.DoesNotContain(TestScene.Logs, log => log.StartsWith("CommonManager.Instance.Init"));
        }
    }
}
