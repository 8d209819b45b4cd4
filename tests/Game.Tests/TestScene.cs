using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using com.bribevex.Common;
using com.bribevex.Context;
using com.bribevex.Context.Game;
using com.bribevex.Context.UI;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The example's scene for tests: a fresh engine and game state, the UI root tagged UIRoot, GameRoot,
    /// and frames until the Login UI is up. Every line the game logs is kept in Logs.
    /// </summary>
    public static class TestScene
    {
        public static readonly List<string> Logs = new List<string>();

        static TestScene()
        {
            Application.logMessageReceived += (condition, stackTrace, type) => Logs.Add(condition);
        }

        /// <summary>
        /// A data folder of its own, so that no test reads records another one saved.
        /// </summary>
        public static string NewDataPath()
        {
            return Path.Combine(Path.GetTempPath(), "GameTests", Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// Clears the engine and the statics the game keeps between runs (singletons, context models, the quit flag);
        /// the records are read from dataPath, a new folder by default.
        /// </summary>
        public static void Reset(string dataPath = null)
        {
            EngineHost.Reset();
            EngineHost.PersistentDataPath = dataPath ?? NewDataPath();
            Logs.Clear();
            foreach (Type type in typeof(GameRoot).Assembly.GetTypes())
            {
                if (type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    Type singleton = typeof(Singleton<>).MakeGenericType(type);
                    singleton.GetField("s_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                }
            }
            ((IList)typeof(ContextUtils).GetField("s_Models", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            typeof(GameRoot).GetField("_isApplicationQuited", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        }

        /// <summary>
        /// Resets, builds the scene as the example does and runs frames until Login is active (or the frames run out).
        /// </summary>
        public static GameRoot Start(bool withUIRoot = true, int maxFrames = 600, string dataPath = null)
        {
            Reset(dataPath);
            if (withUIRoot)
            {
                Object.Instantiate(Resources.Load<GameObject>("UI/UIRoot")).name = "UIRoot";
            }
            GameRoot root = new GameObject("GameRoot").AddComponent<GameRoot>();
            for (int i = 0; i < maxFrames && !IsActive(UIDefine.Name.Login); i++)
            {
                EngineHost.RunFrame();
            }
            return root;
        }

        public static UIModel UIModel
        {
            get { return Singleton<UIModel>.Instance; }
        }

        public static UISignalManager Signals
        {
            get { return Singleton<UISignalManager>.Instance; }
        }

        public static bool IsActive(UIDefine.Name name)
        {
            return UIModel.ActiveUIViews.Any(state => state.UIName == name);
        }

        /// <summary>
        /// The active view of a UI, or null.
        /// </summary>
        public static T View<T>(UIDefine.Name name) where T : UIView
        {
            UILoadState state = UIModel.ActiveUIViews.FirstOrDefault(s => s.UIName == name);
            return state == null ? null : state.UIView as T;
        }

        /// <summary>
        /// Opens a UI through OpenUISignal and runs frames until its view has started.
        /// </summary>
        public static T Open<T>(UIDefine.Name name, params object[] showParams) where T : UIView
        {
            Signals.OpenUISignal.Dispatch(new OpenUICommand.CommandParam(name, showParams));
            EngineHost.RunFrames(3);
            return View<T>(name);
        }
    }
}
