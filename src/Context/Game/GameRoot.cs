/*
 * Persistent root object that boots the game. Awake registers this object as the entry root, fixes
 * the frame rate and screen sleep, then starts InitAsync. InitAsync readies the common services
 * and the SDK, hooks their ticks onto the frame events and finally creates GameContext. On mobile,
 * two flags turn the pause and focus callbacks into WhenAppActive and WhenAppInactive.
 */
using UnityEngine;
using System;
using System.Collections;
using com.bribevex.Common;
using strange.extensions.signal.impl;
using com.bribevex.SDK;
using com.bribevex.Context;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using com.bribevex.ChannelSDK;
using IFix;
using Object = UnityEngine.Object;

namespace com.bribevex.Context.Game
{

    public class ClickSignal : Signal<EventTriggerListener>
    {
    }

    public class GameRoot : ContextRoot<GameRoot, GameContext>
    {
        private bool _isPause;
        private bool _isFocus;
        /// <summary>
        /// Frame hooks; update handlers receive Time.deltaTime and fixed-update handlers receive
        /// Time.fixedDeltaTime.
        /// </summary>
        public event Action<float> UpdateEvent;
        public event Action<float> FixedUpdateEvent;
        public event Action<float> LateUpdateEvent;
        public event Action DestroyEvent;
        public event System.Action WhenAppActive;
        public event System.Action WhenAppInactive;

        /// <summary>
        /// It is static, so it can still be read after the instance is gone; OnApplicationQuit sets
        /// it and nothing in this class clears it.
        /// </summary>
        private static bool _isApplicationQuited;
        public static bool IsApplicationQuited
        {
            get
            {
                return _isApplicationQuited;
            }
        }

        private void Awake()
        {
            // s_Instance is set before Init because InitAsync reads s_Instance to attach the
            // context.
            s_Instance = this;
            ContextEntranceUtils.Entrance = Entrance.Game;
            ContextEntranceUtils.EntranceRoot = this;
            DontDestroyOnLoad( this.gameObject );

            Application.targetFrameRate = 60;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            this.Init();
        }

        private void Update()
        {
            if ( this.UpdateEvent != null )
                this.UpdateEvent( Time.deltaTime );
        }

        private void FixedUpdate()
        {
            if ( this.FixedUpdateEvent != null )
                this.FixedUpdateEvent( Time.fixedDeltaTime );
        }

        private void LateUpdate()
        {
            if ( this.LateUpdateEvent != null )
                this.LateUpdateEvent( Time.deltaTime );
        }

        protected override void OnDestroy()
        {
            if ( this.DestroyEvent != null )
            {
                this.DestroyEvent();
            }
            GC.Collect();
        }

        /// <summary>
        /// Enabling the object resets the cycle, so the next pause call fires WhenAppActive again.
        /// </summary>
        private void OnEnable()
        {
            _isPause = false;
            _isFocus = false;
        }

        /// <summary>
        /// Starting with both flags false, the first call fires WhenAppActive and sets _isPause.
        /// Any further call while _isPause is set only sets _isFocus.
        /// </summary>
        private void OnApplicationPause()
        {
            if(!Application.isMobilePlatform)
            {               
                return;            
            }
            LogManager.Log("OnApplicationPause isPause " + _isPause + " isFocus " + _isFocus);
            if ( !_isPause )
            {
                if ( WhenAppActive != null )
                {
                    WhenAppActive();
                }
            }
            else
            {
                _isFocus = true;
            }
            _isPause = true;
        }

        private void OnApplicationFocus()
        {
            if(!Application.isMobilePlatform)
            {               
                return;            
            }
            LogManager.Log("OnApplicationPause isPause " + _isPause + " isFocus " + _isFocus);
            // WhenAppInactive fires and both flags clear only when both flags are set. Trace:
            // pause (WhenAppActive), then focus (sets _isFocus), then focus again
            // (WhenAppInactive, reset).
            if ( _isFocus && _isPause )
            {
                if ( WhenAppInactive != null )
                {
                    WhenAppInactive();
                }

                _isPause = false;
                _isFocus = false;
            }
            if ( _isPause )
            {
                _isFocus = true;
            }
            //重置IOS本地缓存通知
            IOSNotificationManager.ResetNotification();
            // The notification reset and the anti-addiction init run on every mobile focus call,
            // whatever the flags are.
            Common.Singleton<SDK.AntiAddictionManager>.Instance.Init();
        }


        private void OnClickEscape()
        {
            UnitySingletonPersistent<PlatformDevice>.Instance.QuitApp();
        }

        private void OnApplicationQuit()
        {
            if ( !_isApplicationQuited )
            {
              LogManager.LogInfo( "OnApplicationQuit!" );               
            }
            _isApplicationQuited = true;
        }

        private void Init()
        {
            ContextEntranceUtils.StaticStartCoroutine( this.InitAsync() );
        }

        private IEnumerator InitAsync()
        {
            Singleton<InjectFix>.Instance.Inject();
            Singleton<UIModel>.Instance.UICanvasGo = GameObject.FindWithTag(Tag.UIRoot.ToString());
            // Without the tagged UI root, startup stops here, and no services or GameContext are
            // created.
            if (null == Singleton<UIModel>.Instance.UICanvasGo)
            {
                LogManager.LogError("无法找到UICanvasGo");
                yield break;
            }
			Singleton<LogManager>.Instance.StartWatch();
            // Seeds Unity's random generator from the binary form of the current UTC time,
            // truncated to int.
            UnityEngine.Random.InitState((int)System.DateTime.Now.ToUniversalTime().ToBinary());
			Singleton<LogManager>.Instance.PrintWatch("GameRoot:Init");

            yield return Singleton<CommonManager>.Instance.InitAsync();
			Singleton<LogManager>.Instance.PrintWatch("CommonManager.Instance.Init");

            yield return null;
            UnitySDKManager.Instance.Init();
            // The ticks are hooked only after both managers have finished initialising.
            UpdateEvent += Singleton<CommonManager>.Instance.Tick;
            UpdateEvent += UnitySDKManager.Instance.Tick;
            FixedUpdateEvent += UnitySDKManager.Instance.FixedTick;
            //EscapeSignal来实现返回
            UnitySingletonPersistent<InputDevice>.Instance.OnEscapeSignal.AddListener( OnClickEscape );

            yield return null;
            GameObjectHelper.TouchComponent<ClientDebug>( gameObject );
            // GameContext gets this root as its view; its Start dispatches GameStartSignal, which
            // runs GameStartCommand.
            s_Instance.Context = new GameContext(this);
            yield return null;
        }

    }
}
