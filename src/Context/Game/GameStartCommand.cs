/*
 * Runs when GameStartSignal fires. Over several frames it shares CommonManager and UnitySDKManager
 * across contexts. It starts UIRoot and then the GuangBoRoot, LoginRoot, PlayerRoot, SceneRoot and
 * BrickRoot contexts. Next it initialises every model, hooks ticks and app-state handlers onto
 * GameRoot, and uploads logs. Last it waits for channel data and opens login.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using com.bribevex.Context;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game.GuangBo;
using com.bribevex.Context.Game.Login;
using com.bribevex.Context.Game.Player;
using com.bribevex.Context.Game.Scene;
using com.bribevex.SDK;
using com.bribevex.Common;
using com.bribevex.ChannelSDK;
using Object = UnityEngine.Object;

namespace com.bribevex.Context.Game
{

    public class GameStartCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }

        public override void Execute()
        {
            // Execute returns at once; the work continues in a coroutine over later frames.
            ContextEntranceUtils.StaticStartCoroutine(this.InitContextAsync());
        }

        private IEnumerator InitContextAsync()
        {
            yield return null;

            // These are bound before any child context starts, so injections of these managers
            // resolve in those contexts.
            this.InjectionBinder.Bind<CommonManager>().ToValue(Singleton<CommonManager>.Instance).ToSingleton().CrossContext();
            this.InjectionBinder.Bind<UnitySDKManager>().ToValue(UnitySingletonPersistent<UnitySDKManager>.Instance).ToSingleton().CrossContext();

            ContextUtils.StartContext< UIRoot >();
            ContextUtils.StartContext< GuangBoRoot >(this.ContextView.transform, Singleton< GuangBoModel >.Instance);
            ContextUtils.StartContext< LoginRoot >(this.ContextView.transform, Singleton< LoginModel >.Instance);
            ContextUtils.StartContext< PlayerRoot >(this.ContextView.transform, Singleton< PlayerModel >.Instance);
            ContextUtils.StartContext< SceneRoot >(this.ContextView.transform, Singleton< SceneModel >.Instance);
            ContextUtils.StartContext<Brick.BrickRoot>(this.ContextView.transform, Singleton<Brick.BrickModel>.Instance);

            ManagerMediator.GameRecord.RoleId = 1;

            
            yield return null;
            // Each model runs Init and then OnLoadData. An exception is logged and the loop moves
            // on, so one failing model does not stop startup.
            foreach(var item in ContextUtils.AllModelSingletons)
            {
                try
                {
                    item.Init();
                    item.OnLoadData();
                }
                catch (System.Exception ex)
                {
                    LogManager.LogException(ex);
                }
            }
            // Ticks are attached only after the models are initialised.
            ContextRoot<GameRoot, GameContext>.Instance.UpdateEvent += Singleton<UIModel>.Instance.Tick;
            ContextRoot<GameRoot, GameContext>.Instance.UpdateEvent += ContextUtils.TickModel;
            // GuangBo playback follows app activity only when IsNextVersion is false.
            if (!ConfigManager.AppInfoConfig.IsNextVersion())
            {
                ContextRoot<GameRoot, GameContext>.Instance.WhenAppInactive += Singleton<GuangBoModel>.Instance.StopGuangBo;
                ContextRoot<GameRoot, GameContext>.Instance.WhenAppActive += Singleton<GuangBoModel>.Instance.PlayGuangBo;
            }

            Singleton<CommonManager>.Instance.HttpManager.UploadLogFiles();        

            yield return this.InitLoginAsync();
        }

        private IEnumerator InitLoginAsync()
        {
            LogManager.Log("InitLoginAsync");
            // A second upload, logged with its own marker, happens only when the IsUploadLogFiles
            // flag is set.
            if(ManagerMediator.GameRecord.System.IsUploadLogFiles)
            {
                LogManager.LogDataInfo(LogManager.DaDianDefine.InitAfterHotUpdate_1);
                Singleton<CommonManager>.Instance.HttpManager.UploadLogFiles();
            }
            LogManager.Log("InitLoginAsync::UploadLogFiles end");
            //反斗获取数据
            yield return ChannelSDKInterfaceGlobal.FeiDouGetData();
            LogManager.Log("getdata success");
            // Short sounds are stopped before login when the saved sound-effect setting is off.
            if ( !ManagerMediator.GameRecord.System.IsSoundEffectOn )
            {
                ManagerMediator.AudioManager.StopAudio(SDK.Audio.AudioManager.AudioSetType.Short, null);
            }
            yield return null;
            Singleton<LoginModel>.Instance.GotoLogin();
        }
    }
}
