/*
 * UIModel is a singleton that holds the UI layer's shared state: active views in open order,
 * cached views with expiry times, canvases keyed by sorting-layer name, per-UI 3D actor cameras,
 * and the mask, block and wait overlays. CreateUIView is a coroutine that either hands back a
 * cached load state or builds a root under the matching canvas, empties it, loads the prefab into
 * it, attaches the view component and passes the finished UILoadState to a callback. Tick
 * dispatches the frame tick to the scene-loading view and then each active view, and finally runs
 * TickCached. TickCached marks expired cache entries at most once per check interval and disposes
 * every marked entry. Clear disposes the cached and scene-loading states and empties the lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using Wintellect.PowerCollections;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 界面的Model
    /// </summary>
    public class UIModel : Singleton<UIModel>
    {
        /// <summary>
        /// 二点五维角色2D渲染模型时，3D摄像机之间的摄像机距离
        /// </summary>
        public const float UI3DActorCameraDistance = 20.0f;

        /// <summary>
        /// 显示等待的时间
        /// </summary>
        public const float ShowWaitTime = 0.1f;

        /// <summary>
        /// 打开界面的时间
        /// </summary>
        public long OpenUIStartTime = 0;

        /// <summary>
        /// 是否显示等待界面
        /// </summary>
        public bool IsShowWait
        {
            get
            {
                // -1 marks that no UI opening is being timed, so the getter returns false without
                // reading the clock; the field starts at 0, not -1.
                if (OpenUIStartTime == -1)
                {
                    return false;
                }

                // The difference is compared with ShowWaitTime * 1000, so server time and start
                // time are handled as milliseconds: with a start of 5000 and a server time of
                // 5120, dif is 120, which is at least 100, so the wait view is due.
                var dif = ManagerMediator.SystemTimeManager.ServerTime - OpenUIStartTime;
                var needWait = dif >= ShowWaitTime * 1000;
                LogManager.LogError(ManagerMediator.SystemTimeManager.ServerTime - OpenUIStartTime);
                return needWait;
            }
        }

        /// <summary>
        /// Run-time seconds of the last expiry scan in TickCached; it starts at 0, so the first
        /// scan happens once run time reaches the 10-second interval.
        /// </summary>
        private float _lastCheckCachedUIViewTimeInSeconds;

        /// <summary>
        /// 下一次判断过期缓存的间隔
        /// </summary>
        private const float _checkCachedUIViewIntervalInSeconds = 10F;

        /// <summary>
        /// Kept in open order: GetTopActiveUI treats the last element as the top view, and Tick
        /// dispatches in list order.
        /// </summary>
        public readonly List<UILoadState> ActiveUIViews = new List<UILoadState>();

        public readonly List<UIDefine.Name> FullScreenUINames = new List<UIDefine.Name>();

        /// <summary>
        /// 在Map1SceneView中显示的界面, 这里的顺序基本是按Update的顺序来的
        /// 独立线程update的叫后台UI.
        /// </summary>
        /// <remarks>
        /// 这样设计的目的是为了能减小给遍历的集合；适当的减小遍历的个数。
        /// </remarks>
        public readonly Dictionary<UIDefine.Name, List<UIDefine.Name>> PopupUINames = new Dictionary<UIDefine.Name, List<UIDefine.Name>>();

        // 二点五维角色 的3D摄像机
        // 二点五维角色其实是渲染到3D摄像机上的2D图片（即模拟3D角色在2DUI上）
        public readonly Dictionary<UIDefine.Name, Camera> UI3DActorCameras =
            new Dictionary<UIDefine.Name, Camera>();
        
        /// <summary>
        /// Filled lazily by GetStateKeepParam, one ShowParam per UI name, and the same instance is
        /// returned on every call.
        /// </summary>
        private readonly Dictionary<UIDefine.Name, UIView.ShowParam> _stateKeepParams =
            new Dictionary<UIDefine.Name, UIView.ShowParam>();

        /// <summary>
        /// 状态缓存的UIView
        /// </summary>
        public readonly Dictionary<UIDefine.Name, CachedUIView> CachedUIViewDict =
            new Dictionary<UIDefine.Name, CachedUIView>();

        /// <summary>
        /// A struct, so reading an entry from CachedUIViewDict yields a copy; DestroyTimeInSeconds
        /// is compared against run-time seconds in TickCached.
        /// </summary>
        public struct CachedUIView
        {
            /// <summary>
            /// 多久后销毁
            /// </summary>
            public float DestroyTimeInSeconds;

            /// <summary>
            /// 缓存的UILoadState
            /// </summary>
            public UILoadState UILoadState;
        }

        /// <summary>
        /// 下一次(一帧以后)要检查销毁的CachedUIView
        /// </summary>
        /// <remarks>避免遍历时改变集合的大小</remarks>
        public Set<UIDefine.Name> NextCheckDestroyedCachedUIViews = new Set<UIDefine.Name>();

        /// <summary>
        /// Canvases
        /// </summary>
        public readonly Dictionary<string, Canvas> Canvases =
            new Dictionary<string, Canvas>();

        /// <summary>
        /// Ticked separately from ActiveUIViews in Tick and disposed and nulled in Clear.
        /// </summary>
        public UILoadState SceneLoadingUILoadState { get; set; }

        public GameObject UICanvasGo { get; set; }

        public Camera UI2DCamera { get; set; }
        public Camera UI2DHighlightCamera { get; set; }

        public Camera UI3DCamera { get; set; }
        public Canvas SceneCanvas { get; set; }
        public Canvas BattleCanvas { get; set; }

        public SceneBackgroundElementView SceneBackgroundElementView { get; set; }

        public SceneTankActorController SceneTankActorController;

        public Transform RootTransform;

        /// <summary>
        /// UIRoot下默认的UIMask
        /// </summary>
        public GameObject UIMask { private get; set; }
        
        /// <summary>
        /// UIRoot下默认的UIBlock用于拦截下面层级里的点击事件
        /// </summary>
        public GameObject UIBlockRaycast { private get; set; }
        
        /// <summary>
        /// UIMask和WaitServerResponse之间的移动遮罩
        /// </summary>
        public GameObject WaitServerResponse { private get; set; }
        /// <summary>
        /// 跑马灯
        /// </summary>
        public GameObject GuangBoColumn { get; set; }
        /// <summary>
        /// 顶部通用提示
        /// </summary>
        public TopNoticeElementView TopNotice { get; set; }


        /// <summary>
        /// 显示UIMask
        /// </summary>
        public bool IsUIMaskShow
        {
            // Reads false while no mask is assigned, and the setter does nothing in that case; the
            // same pattern is used by the block and wait overlays below.
            get { return null != UIMask && UIMask.activeInHierarchy; }
            set
            {
                if (null == UIMask)
                {
                    return;
                }

                UIMask.SetActiveSilent(value);
            }
        }

        /// <summary>
        /// 显示UIBlockRaycast
        /// </summary>
        public bool UIBlockRaycastShow
        {
            get
            {
                // False when no block object is assigned or when it is not active in the
                // hierarchy.
                return null != UIBlockRaycast && UIBlockRaycast.activeInHierarchy;
            }
            set
            {
                if (null == UIBlockRaycast)
                {
                    return;
                }
                UIBlockRaycast.SetActiveSilent(value);
            }
        }

        /// <summary>
        /// 显示WaitServerResponse
        /// </summary>
        public bool IsShowWaitServerResponse {
            // False when no wait object is assigned; a set before assignment is dropped.
            get { return null != WaitServerResponse && WaitServerResponse.activeInHierarchy; }
            set
            {
                if(null == WaitServerResponse){
                    return;
                }
                
                WaitServerResponse.SetActiveSilent(value);
            }
        }
        

        /// <summary>
        /// UI所有预设的根节点
        /// </summary>
        public Transform UIPrefabRoot { get; set; }


        /// <summary>
        /// 清理
        /// </summary>
        public void Clear()
        {
            // Cached views are disposed here, but active views are only removed from their list
            // further down; they are not disposed by Clear.
            foreach (var cachedView in CachedUIViewDict.Values)
            {
                if (null != cachedView.UILoadState)
                {
                    cachedView.UILoadState.DoDispose();
                }
            }

            if (null != SceneLoadingUILoadState)
            {
                SceneLoadingUILoadState.DoDispose();
            }

            // Nulled after disposal so a later Tick skips the scene-loading dispatch.
            SceneLoadingUILoadState = null;

            CachedUIViewDict.Clear();

            ActiveUIViews.Clear();
            PopupUINames.Clear();
            FullScreenUINames.Clear();
        }

        /// <summary>
        /// 取得某UI系列的Canvas
        /// </summary>
        public Canvas GetCanvas(SortingLayerType sortingLayerType)
        {
            // Values outside the declared enum members return null without logging; otherwise the
            // enum member's name is the key, so a member named X looks up Canvases["X"].
            if (!sortingLayerType.IsEnumDefined())
            {
                return null;
            }
            var canvasKey = sortingLayerType.ToString();
            if (!Canvases.ContainsKey(canvasKey))
            {
                LogManager.LogError("Can't find canvas of ", canvasKey);
                return null;
            }
            return Canvases[canvasKey];
        }

        /// <summary>
        /// 得到激活的UILoadState
        /// </summary>
        public UILoadState GetActiveUILoadState(UIDefine.Name id)
        {
            // List.Find returns the first match in open order, or null when the UI is not active.
            return ActiveUIViews.Find(tempUILoadState => tempUILoadState.UIName == id);
        }

        /// <summary>
        /// 指定界面是否打开
        /// </summary>
        public bool IsUIActive(UIDefine.Name id)
        {
            return null != GetActiveUI(id);
        }

        public UIView GetActiveUI(UIDefine.Name id)
        {
            var uiLoadState = GetActiveUILoadState(id);
            if (null == uiLoadState)
            {
                return null;
            }

            return uiLoadState.UIView;
        }

        public UIView GetTopActiveUI()
        {
            UILoadState uiLoadState = null;
            // The loop stops on its first pass, so it picks the last element of ActiveUIViews, or
            // leaves null when the list is empty.
            for (var i = ActiveUIViews.Count - 1; i >= 0; --i)
            {
                uiLoadState = ActiveUIViews[i];
                break;
            }

            if (null == uiLoadState)
            {
                return null;
            }

            return uiLoadState.UIView;
        }

        /// <summary>
        /// 指定界面的类型
        /// </summary>
        public UIDefine.OpenType GetUIType(UIDefine.Name id)
        {
            // A UI with no config entry is treated as FullScreen.
            var uiData = ManagerMediator.ConfigManager.UIConfig.Find(id);
            if (null == uiData)
            {
                return UIDefine.OpenType.FullScreen;
            }

            return uiData.Type;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Tick(float deltaTimeInSecond)
        {
            //过场的tick
            if(SceneLoadingUILoadState != null && null != SceneLoadingUILoadState.UIView)
            {
                // The scene-loading view is ticked before any active view.
                SceneLoadingUILoadState.UIView.OnTickSignal.Dispatch(deltaTimeInSecond);
            }
            
            //界面的tick
            foreach (var uiLoadState in ActiveUIViews)
            {
                // Null entries and load states whose view is not yet attached are skipped;
                // handlers must not add to or remove from ActiveUIViews during dispatch, because a
                // foreach over a List throws when the list changes.
                if (null == uiLoadState || null == uiLoadState.UIView)
                {
                    continue;
                }
                uiLoadState.UIView.OnTickSignal.Dispatch(deltaTimeInSecond);
            }
            // Cache expiry runs every frame after all view ticks, but the scan itself is throttled
            // inside TickCached.
            TickCached();
        }

        /// <summary>
        /// 创建界面
        /// </summary>
        public IEnumerator CreateUIView(UIDefine.Name uiName, Action<UILoadState> action)
        {
            // The UI stopwatch times the whole creation; the Monitoring watch is reset here and
            // later brackets only GetUIInject.
            LogManager.Instance.StartWatch(LogManager.StopWatchType.UI);
            LogManager.Instance.ResetWatch(LogManager.StopWatchType.Monitoring);
            CachedUIView cachedUIView;
            // On a cache hit the entry is removed first so TickCached cannot dispose it while it
            // is reused, then the callback runs synchronously and no loading happens.
            if (CachedUIViewDict.TryGetValue(uiName, out cachedUIView))
            {
                CachedUIViewDict.Remove(uiName);
                action(cachedUIView.UILoadState);
                yield break;
            }

            // Every failure path below logs and ends the coroutine without calling action, so
            // callers get no callback on failure.
            var uiData = ManagerMediator.DataManager.ConfigManager.UIConfig.Find(uiName);
            if (null == uiData)
            {
                LogManager.LogError("没有配置", uiName);
                yield break;
            }

            KeyValuePair<Type, GameObject> pair;
            // The pair's Key is the view component type added later, and its Value is the template
            // object instantiated under the canvas.
            if (!UIDefine.NameDefineDict.TryGetValue(uiName, out pair))
            {
                LogManager.LogError(uiName, "没有定义类型");
                yield break;
            }

            var uiCanvas = GetCanvas(uiData.SortingLayerType);
            if (null == uiCanvas)
            {
                LogManager.LogError("找不到UI对应的Canvas");
                yield break;
            }

            // The per-UI root is created under the canvas object for this UI's sorting layer and
            // is used as the prefab's parent.
            var uiRoot = uiCanvas.gameObject.Instantiate(pair.Value.transform);
            if (null == uiRoot)
            {
                LogManager.LogError(uiName, "无法得到Canvas");
                yield break;
            }

            // Children are copied into a list first, because destroying them while enumerating the
            // Transform would change the sequence being walked.
            var children = new List<Transform>();
            foreach (Transform child in uiRoot.transform)
            {
                children.Add(child);
            }

            for (var i = 0; i < children.Count; ++i)
            {
                // The root is emptied immediately so the loaded prefab becomes its only content.
                children[i].gameObject.DestroyImmediate();
            }

            // 制作加载器
            /// 使用主UIRoot作为Prefab的父容器，可以顺便定位Prefab移动所需到的层级
            var loader = RInstancePrefabLoader.Load(uiData.PrefabPath, false, uiRoot.transform);

            // A null loader ends creation before any UILoadState is built.
            if (loader == null)
            {
                LogManager.LogError("Can not load ui ", uiName, " of ", uiData.PrefabPath);
                yield break;
            }

            // The load state is built before the wait so it already owns the loader.
            var uiLoadState = new UILoadState
            {
                UIName = uiName,
                UIData = uiData,
                UIResourceLoader = loader
            };

            // Suspends the coroutine until the loader finishes, possibly across several frames.
            yield return loader.WaitForCompleteAsync();

            // On failure the loader is released and the root created above is destroyed before
            // ending.
            if (!loader.IsSuccess)
            {
                LogManager.LogError("无法加载预设", uiData.PrefabPath);
                AbstractResourceLoader.Release(ref loader);
                uiRoot.DestroyImmediate();
                yield break;
            }

            // The instance is left inactive and moved to the root's layer; nothing in this method
            // activates it.
            loader.InstanceAsset.SetActive(false);
            loader.InstanceAsset.SetLayer(uiRoot.layer, true);

            // AddComponent uses the type from NameDefineDict; the cast yields null if that type is
            // not a UIView.
            var uiView = loader.InstanceAsset.AddComponent(pair.Key) as UIView;
            if (null == uiView)
            {
                LogManager.LogError("Can not get uiView of ui ", uiName, " of ", uiData.PrefabPath);
                AbstractResourceLoader.Release(ref loader);
                uiRoot.DestroyImmediate();
                yield break;
            }
            // The load state and view are linked both ways, and the view gets its config, layer
            // type and name.
            uiLoadState.UIView = uiView;
            uiView.UILoadState = uiLoadState;
            uiView.UIData = uiData;
            uiView.SortingLayerType = uiData.SortingLayerType;
            uiView.UIName = uiName;
            // The Canvas comes from the created root, not from the loaded prefab.
            uiView.Canvas = uiRoot.GetComponent<Canvas>();

            //如果是全屏界面且有返回按钮,需要适配刘海屏
            var quit = uiView.RectTransform.transform.Find("Quit");
            // The block is entered when there is no child named Quit, or when Quit carries a
            // Button.
            if (quit == null || quit.GetComponent<Button>() != null)
            {
                
            // Only applies on notched screens and when neither anchor corner sits at the centre
            // (0.5, 0.5): a stretched view with anchors (0,0)-(1,1) is inset, a centred panel is
            // not.
            if (ManagerMediator.ScreenDevice.IsNotchInScreen && uiView.RectTransform.anchorMax != Vector2.one * 0.5f &&
                uiView.RectTransform.anchorMin != Vector2.one * 0.5f)
            {
                // With an edge distance of 60 in landscape, offsetMin.x = 60 and offsetMax.x = -60
                // shrink a stretched view by 60 on each side; in portrait the same is applied to
                // top and bottom.
                var edgeDistance = ManagerMediator.ConfigManager.ClientConfig.LiuHaiScreenEdgeDistance;
                //横屏的时候延伸左右
                if (ManagerMediator.ScreenDevice.IsLandscape)
                {
                    uiView.RectTransform.offsetMax = new Vector2(-edgeDistance, 0);
                    uiView.RectTransform.offsetMin = new Vector2(edgeDistance, 0);
                }
                //竖屏的时候延伸上下
                else
                {
                    uiView.RectTransform.offsetMax = new Vector2(0, -edgeDistance);
                    uiView.RectTransform.offsetMin = new Vector2(0, edgeDistance);
                }
                }
            }

            // Reports instantiate time, then times GetUIInject alone on the Monitoring watch.
            LogManager.Instance.PrintWatch(LogManager.StopWatchType.UI,"instantiate:" + uiName);
            LogManager.Instance.StartWatch(LogManager.StopWatchType.Monitoring);
            AutoUIInjectFactory.Instance.GetUIInject(uiView);
            LogManager.Instance.PrintWatch(LogManager.StopWatchType.Monitoring,"GetUIInject:" + uiName);
            LogManager.Instance.PrintWatch(LogManager.StopWatchType.UI,"CreateUIView:" + uiName);
            LogManager.Instance.AddAtlasObjList(loader.InstanceAsset,uiName);
            // The callback is reached only on the success path.
            action(uiLoadState);
        }

        /// <summary>
        /// 得到某个UI对应的UI3DActorCamera
        /// </summary>
        public Camera GetUI3DActorCamera(UIDefine.Name id)
        {
            // A UI without config gets no camera; a camera already created for this id is returned
            // as is.
            var uiData = ManagerMediator.DataManager.ConfigManager.UIConfig.Find(id);
            if (null == uiData)
            {
                LogManager.LogError("没有配置", id);
                return null;
            }

            Camera camera;
            if (UI3DActorCameras.TryGetValue(id, out camera))
            {
                return camera;
            }

            // Each camera is a copy of UI3DCamera raised by (int)id * 20 units; an id with value 3
            // sits 60 units above it, keeping each UI's actor scene apart.
            camera = UI3DCamera.gameObject.Instantiate(null,
                UI3DCamera.transform.position + Vector3.up * ((int) id) * UI3DActorCameraDistance, // 向上做偏移
                UI3DCamera.transform.rotation, null).GetComponent<Camera>(); // 创建新3D摄像机
            if (null == camera)
            {
                LogManager.LogError("不能创建UI3DActor的摄像机", id);
                return null;
            }

            // The id is appended to the copied object's name.
            camera.name += id.ToString();

            // The render texture arrives through a callback, so the camera may be returned before
            // targetTexture is set.
            RSimpleResourceLoader<RRenderTextureLoader, RenderTexture>.Load(
                PathUtils.UI3DActorRenderTextureResourcePath, (isOk, renderTexture) =>
                {
                    if (!isOk || null == renderTexture)
                    {
                        LogManager.LogError("无法加载", PathUtils.UI3DActorRenderTextureResourcePath);
                        return;
                    }

                    // Each camera gets its own copy of the loaded texture, which
                    // RemoveUI3DActorCamera destroys.
                    camera.targetTexture = UnityEngine.Object.Instantiate(renderTexture);

                    // The light prefab is parented to the camera only if the UI is active when the
                    // texture arrives; otherwise the texture is kept but no light is loaded.
                    var uiView = this.GetActiveUI(id);
                    if (uiView == null)
                    {
                        LogManager.LogError(id, " don`t actiove!");
                        return;
                    }

                    RInstancePrefabLoader.Load(uiView.GetLightPath(), true, camera.transform, isLongTime: false);
                });

            // Registered at once so repeated calls for the same id return this camera.
            UI3DActorCameras.Add(id, camera);
            // The int cast drops any fraction of the configured field of view, e.g. 35.7 becomes
            // 35.
            camera.fieldOfView = (int) uiData.UI3DCameraFieldOfView;
            camera.gameObject.SetActiveSilent(true);
            return camera;
        }

        /// <summary>
        /// 移除UI3DActor的Camera
        /// </summary>
        public void RemoveUI3DActorCamera(UIDefine.Name id)
        {
            Camera camera;
            // Unknown ids are ignored.
            if (!UI3DActorCameras.TryGetValue(id, out camera))
            {
                return;
            }

            // The texture is detached before being destroyed, then the camera object is destroyed
            // and its entry removed.
            var targetRenderTexture = camera.targetTexture;
            camera.targetTexture = null;
            if (null != targetRenderTexture)
            {
                UnityEngine.Object.DestroyImmediate(targetRenderTexture);
            }

            camera.gameObject.Destroy();
            UI3DActorCameras.Remove(id);
        }

        /// <summary>
        /// 取得保持的参数对象
        /// </summary>
        /// <remarks>如果等于Map1Scene则表示无特殊约定，Map1Scene相关的界面不用进行刷新 </remarks>
        public UIView.ShowParam GetStateKeepParam(UIDefine.Name id)
        {
            // A missing entry gets an empty ShowParam that is stored, so changes made to the
            // returned object persist for later calls.
            UIView.ShowParam showParam;
            if (_stateKeepParams.TryGetValue(id, out showParam))
            {
                return showParam;
            }

            showParam = new UIView.ShowParam(null);
            _stateKeepParams.Add(id, showParam);
            return showParam;
        }

        /// <summary>
        /// 销毁所有已经缓存的，主界面上下回血时正确清理
        /// </summary>
        public void DestroyAllCachedUIViews()
        {
            // Pending marks are cleared, then only entries with no load state or view, or whose
            // config asks for recycling on scene change, are marked; other cached views survive.
            NextCheckDestroyedCachedUIViews.Clear();

            foreach (var pair in CachedUIViewDict)
            {
                if (pair.Value.UILoadState == null || pair.Value.UILoadState.UIView == null ||
                    pair.Value.UILoadState.UIView.UIData.IsRecyleImmediatelyOnChangeScene)
                {
                    NextCheckDestroyedCachedUIViews.Add(pair.Key);
                }
            }

            // TickCached disposes the marked entries now, and may also run its periodic expiry
            // scan.
            TickCached();
        }

        /// <summary>
        /// 刷新缓存里的UIView的生存时间
        /// </summary>
        private void TickCached()
        {
            // Cache times use the run-time clock in seconds, not the server time used by
            // IsShowWait.
            var currentTimeInSeconds = ManagerMediator.SystemTimeManager.GetCurrentRunTimeBySeconds();
            if (currentTimeInSeconds - _lastCheckCachedUIViewTimeInSeconds >= _checkCachedUIViewIntervalInSeconds)
            {
                foreach (var pair in CachedUIViewDict)
                {
                    // Entries with no load state or whose destroy time has passed are marked;
                    // marking happens outside the dictionary because it cannot be changed while
                    // enumerated.
                    if (pair.Value.UILoadState == null || pair.Value.DestroyTimeInSeconds <= currentTimeInSeconds)
                    {
                        NextCheckDestroyedCachedUIViews.Add(pair.Key);
                    }
                }

                // The scan time is updated only when a scan runs, so scans are at least 10 seconds
                // apart.
                _lastCheckCachedUIViewTimeInSeconds = currentTimeInSeconds;
            }

            // Marked keys no longer in the dictionary, such as ones taken back by CreateUIView,
            // are skipped; the rest are disposed and removed.
            var nextCheckCachedUIViewCount = NextCheckDestroyedCachedUIViews.Count;
            foreach (var key in NextCheckDestroyedCachedUIViews)
            {
                CachedUIView cachedUIView;
                if (!CachedUIViewDict.TryGetValue(key, out cachedUIView))
                {
                    continue;
                }

                if (null != cachedUIView.UILoadState)
                {
                    cachedUIView.UILoadState.DoDispose();
                }

                CachedUIViewDict.Remove(key);
            }

            // The pending set is cleared only when it held keys, so every mark is consumed by one
            // pass.
            if (nextCheckCachedUIViewCount <= 0)
            {
                return;
            }

            NextCheckDestroyedCachedUIViews.Clear();
        }

        /// <summary>
        /// 释放UI层次物件依赖的资源
        /// </summary>
        public static void ReleaseUIResource(Transform transform)
        {
            // Static, so it can release sprites and fonts under any transform without the
            // singleton.
            transform.ReleaseAllSprites();
            transform.ReleaseAllFonts();
        }

        /// <summary>
        /// 注意不可以用来实例化BaseItem
        /// </summary>
        public T InitUIView<T>(string path, Transform parentTransform) where T : class
        {
            // InstanceAsset is read right after Load with no wait, and the auto-inject result is
            // cast to T; a wrong type gives null, which is logged and still returned.
            var ret =
                RInstancePrefabLoader.Load(path, true, parentTransform).InstanceAsset.
                    TouchAutoInjectUI(typeof(T)) as
                    T;
            if (ret == null)
            {
                LogManager.LogError(typeof(T), " == null  path: ", path);
            }

            return ret;
        }
    }
}
