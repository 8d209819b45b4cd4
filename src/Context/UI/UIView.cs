/*
 * Implements a UI panel's lifecycle: it is shown under a sorting canvas, set up through
 * overridable hooks, hidden with reverse tweens and then parked in UIModel's cache until a
 * computed destroy time. Show and Hide share one task-queue group, named from UIName plus
 * "DelayClose", so each call cancels the other's pending delayed close or deactivation. Tween
 * groups are bucketed by UIActorGroupType for playing, stopping and timing. An optional 3D actor
 * is rendered by a per-UIName camera from UIModel into a RawImage supplied by subclasses.
 * ShowParam carries the arguments of the latest Show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Game;
using com.bribevex.Context.Game.GuangBo;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{ 
	/// <summary>
	/// StartView runs the setup hooks first; later Show calls rerun them only after StartView has
	/// set _isViewStartedEver.
	/// </summary>
	public class UIView : UIViewBase,IAutoInjectUI
	{

		/// <summary>
		/// Dispatches the EventTriggerListener found on the clicked object (see OnClick).
		/// </summary>
		public readonly ClickSignal OnClickSignal = new ClickSignal();

		/// <summary>
		/// Always holds exactly one listener, UpdateView, from InitAfterShow until Hide clears it.
		/// </summary>
		public readonly TickSignal OnTickSignal = new TickSignal();

		private Canvas _canvas;
		private RInstancePrefabLoader _currencyTiaoLoader;

		public UILoadState UILoadState { get; set; }

		public UIConfig.UIData UIData { get; set; }


		public UIDefine.Name UIName { get; set; }

		public bool IsActive { get; set; }

		public SortingLayerType SortingLayerType { get; set; }


		public Transform Transform => transform;

		public Canvas Canvas
		{
			get => _canvas;
			// The view is moved under the new canvas, so a null value throws when its transform is
			// read. Destroying this canvas later also destroys the view.
			set
			{
				_canvas = value;
				transform.SetParentSilent(_canvas.transform, false);
			}
		}

		/// <summary>
		/// Both properties act on the CanvasGroup returned by TouchComponent. Show turns raycast
		/// blocking on, and Hide turns it off at once, before the hide tweens end.
		/// </summary>
		public bool IsBlocksRaycasts { get { return gameObject.TouchComponent<CanvasGroup>().blocksRaycasts; } set { gameObject.TouchComponent<CanvasGroup>().blocksRaycasts = value; } }
		/// <summary>
		/// Write-only: this sets alpha to 1 or 0 and leaves raycast blocking alone.
		/// </summary>
		public bool IsVisible { set { gameObject.TouchComponent<CanvasGroup>().alpha = value ? 1 : 0; } }

		private RectTransform _rectTransform;
		/// <summary>
		/// Looked up once on first access, then cached.
		/// </summary>
		public RectTransform RectTransform { get { return _rectTransform??(_rectTransform = GetComponent<RectTransform>()); } }
		public ShowParam ShowParams { get; private set; }
		/// <summary>
		/// 是否是在点击返回按键打开的
		/// </summary>
		public bool IsBackOpen { get; private set; }

		/// <summary>
		/// Returns false for the seven names listed and true for any other.
		/// </summary>
		public static bool CanBackOpenTo(UIDefine.Name uiName)
		{
			switch (uiName)
			{
				case UIDefine.Name.GameStoryOptionDialogView:
				case UIDefine.Name.Achievement_GetRulsePopUp:
				case UIDefine.Name.AchievementTargetShowView:
				case UIDefine.Name.MsgBoxGetAloneV2:
				case UIDefine.Name.MsgBoxGetSameV2:
				case UIDefine.Name.MsgBoxEvolutionLine:
				case UIDefine.Name.MsgBoxSelectionGift:
				return false;
			}

			return true;
		}

		/// <summary>
		/// Read from UIModel on every access, not stored on the view.
		/// </summary>
		public ShowParam StateKeepParam { get { return Singleton<UIModel>.Instance.GetStateKeepParam(UIName); } }

		public IUIDynamicEffectController BeginnerGuideView { get; set; }

		/// <summary>
		/// The base returns null, meaning no actor image. It logs an error when an actor other than
		/// a SceneTankActorController is present, so a subclass that shows an actor must override
		/// this.
		/// </summary>
		protected virtual RawImage GetActorShow()
		{
			if (ActorController != null && !(ActorController is SceneTankActorController))
			{
				LogManager.LogError("需要重写RawImage GetActorShow()");
			}
			return null;
		}

		public virtual string GetLightPath()
		{
			return PathUtils.UI3DLightResourcePath;
		}

		public RenderTexture UI3DRenderTexture
		{
			get
			{
				// Null when UIModel has no camera registered for this UIName.
				var ui3DActorCamera = Singleton<UIModel>.Instance.GetUI3DActorCamera(UIName);
				return null != ui3DActorCamera ? ui3DActorCamera.targetTexture : null;
			}
		}

		protected virtual bool IsShowCurrencyItems => true;

        private bool _isViewStartedEver = false;
        protected IActorController ActorController;
		/// <summary>
		/// Exceptions thrown by the hooks are logged, not rethrown, so a failing subclass hook does
		/// not stop construction.
		/// </summary>
		[PostConstruct]
		public virtual void StartView()
		{
			// Tween groups are collected before the hooks run, so the hooks can already play or
			// time them.
			RefreshUIActorGroup();
            _isViewStartedEver = true;
            try
            {
	            Singleton<LogManager>.Instance.StartWatch(LogManager.StopWatchType.UI);
                InitAfterShow();
	            AfterInitAfterShow();
	            Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "InitAfterShow:" + UIName);
	            if (IsShowCurrencyItems)
	            {
	            }
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }

      
        public void DestroyUI()
        {
	        // Resets the extra cache time that each Show adds.
	        UIData.ExtraCacheTime = 0;
			
			AbstractResourceLoader.Release(ref _currencyTiaoLoader);
			AbstractResourceLoader.Release(ref UILoadState.UIResourceLoader);
			if (null != _canvas)
			{
				// The view is a child of this canvas (see the Canvas setter), so it is destroyed
				// along with it.
				_canvas.gameObject.DestroyImmediate();
				_canvas = null;
			}
		}

		public void RecycleUIView()
		{
			// The loading screen is never cached.
			if (UIDefine.Name.SceneLoading == UIName)
			{
				return;
			}
			// Dictionary.Add throws on a duplicate key, so a name that is already cached is
			// reported and skipped.
			if (Singleton<UIModel>.Instance.CachedUIViewDict.ContainsKey(UIName))
			{
				LogManager.LogError("不能回收已经缓存的UI", UIName);
				return;
			}
			// The cache type's numeric value is added as seconds. For example, a value of 60 and
			// an ExtraCacheTime of 90 (three Shows) give now + 150.
			var cachedUIView = new UIModel.CachedUIView()
			{
				UILoadState = this.UILoadState,
				DestroyTimeInSeconds = ManagerMediator.SystemTimeManager.GetCurrentRunTimeBySeconds() + (int)UIData.CacheType + UIData.ExtraCacheTime
			};
			Singleton<UIModel>.Instance.CachedUIViewDict.Add(UIName,cachedUIView);
			// Each such name is queued for a destroy check only once.
			if (UIConfig.UIData.UIViewCacheTypes.AddToCacheIn3Seconds == UIData.CacheType
			    && !Singleton<UIModel>.Instance.NextCheckDestroyedCachedUIViews.Contains(UIName))
			{
				Singleton<UIModel>.Instance.NextCheckDestroyedCachedUIViews.Add(UIName);
			}
		}

		private void RefreshSortingLayerType()
		{
			// Only a PopUp whose current layer lies in [Overlay_Normal, Count) is moved, and only
			// when another active view exists.
			var canvasSortingLayer = StringUtils.ToEnum(Canvas.sortingLayerName, TypeUtils.GetEnumInvalid<SortingLayerType>());
			var newSortingLayer = canvasSortingLayer;
			if(UIDefine.OpenType.PopUp != UIData.Type)
			{
				return;
			}

			if (newSortingLayer < SortingLayerType.Overlay_Normal || newSortingLayer >= SortingLayerType.Count)
			{
				return;
			}
			if (Singleton<UIModel>.Instance.ActiveUIViews.Count <= 1)
			{
				return;
			}

			
			// Walks back from the second-to-last active view and takes the first one whose valid
			// overlay layer has a defined successor. Example: if that view is on Overlay_Normal,
			// this view goes to Overlay_Normal + 1.
			for (var i = Singleton<UIModel>.Instance.ActiveUIViews.Count - 2;i >= 0;i--)
			{
				var item = Singleton<UIModel>.Instance.ActiveUIViews[i];
				if (null == item?.UIView || null == item.UIView.Canvas)
				{
					continue;
				}

				var sortingLayerType = StringUtils.ToEnum(item.UIView.Canvas.sortingLayerName, TypeUtils.GetEnumInvalid<SortingLayerType>());
				if (TypeUtils.IsEnumDefined(sortingLayerType)
				    && TypeUtils.IsEnumDefined(sortingLayerType + 1)
				    && sortingLayerType >= SortingLayerType.Overlay_Normal
					&& sortingLayerType < SortingLayerType.Count)
				{
					newSortingLayer = sortingLayerType + 1;
					break;
				}
			}
			// Layer unchanged: the canvas is kept and the sorting component only re-applies its
			// values.
			if (newSortingLayer == canvasSortingLayer)
			{
				gameObject.TouchComponent<AutoSetSortingLayerComponent>().AutoReset();
				return;
			}
			
			var sortCanvas = Singleton<UIModel>.Instance.GetCanvas(newSortingLayer);
			if (null == sortCanvas)
			{
				LogManager.LogError("找不到UI对应的Canvas");
				return;
			}
			
			// A copy of UIModel's template canvas for the new layer is created beside the current
			// canvas.
			var canvasGo = GameObjectHelper.Instantiate(sortCanvas.gameObject, Canvas.transform.parent);
			if (null == canvasGo)
			{
				LogManager.LogError(UIName,"无法得到Canvas:",newSortingLayer);
				return;
			}

			// The view is reparented before the old canvas is destroyed; otherwise it would be
			// destroyed with it.
			transform.SetParentSilent(canvasGo.transform,false);
			GameObjectHelper.Destroy(Canvas.gameObject);
			Canvas = canvasGo.GetComponent<Canvas>();
			gameObject.TouchComponent<AutoSetSortingLayerComponent>().AutoReset();
		}

		[NonSerialized]
		private UIShowTween[] _uiShowTweens;
		[NonSerialized]
		private UIHideTween[] _uiHideTweens;

		/// <summary>
		/// The layer is refreshed before the canvas is activated, so the panel first appears on its
		/// final canvas.
		/// </summary>
		public void Show(bool isPlayTween = true,object[] showParams = null,bool isBackOpen = false)
		{
			Singleton<LogManager>.Instance.StartWatch(LogManager.StopWatchType.UI);
			RefreshSortingLayerType();
			Canvas.gameObject.SetActiveSilent(true);
			transform.gameObject.SetActiveSilent(true);
			IsBlocksRaycasts = true;
			IsActive = true;
			// A null showParams gives an empty parameter list.
			ShowParams =  new UIView.ShowParam(showParams);
			IsBackOpen = isBackOpen;
			if (_isViewStartedEver)
			{
				try
				{
					InitAfterShow();
					Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "UIView InitAfterShow " + UIName);
					AfterInitAfterShow();
					Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "UIView AfterInitAfterShow:" + UIName);
					if (IsShowCurrencyItems)
					{
						Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "UIView ShowCurrencyItems " + UIName);
					}
				}
				catch (Exception e)
				{
					LogManager.LogException(e);
				}
			}

			if (isPlayTween)
			{
				// Tweens are found once, inactive children included, and reused by later Shows.
				_uiShowTweens = _uiShowTweens??transform.GetComponentsInChildren<UIShowTween>(true);
				if (null != _uiShowTweens)
				{
					foreach (var item in _uiShowTweens)
					{
						// Clears the callback left from an earlier run, so it does not fire again
						// when this run ends.
						item.OnStop=null;
						item.PerformActing();
					}
				}
			}

    
			// Cancels a pending auto-close and the deactivation scheduled by an earlier Hide.
			// Without this, a quickly reopened panel would have its canvas turned off.
			ManagerMediator.TaskQueueManager.StopGroup(UIName+"DelayClose");
			// When AutoHideTime is positive, the panel asks the UI signal manager to close it
			// after that delay.
			if (UIData.AutoHideTime > 0)
			{
				ManagerMediator.TaskQueueManager.DelayAction(() =>
				{
					Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
				}, UIData.AutoHideTime,UIName+"DelayClose");
			}
			InitUIActor();
			Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI,"show"+UIName);

			if (!ConfigManager.AppInfoConfig.IsNextVersion())
			{
				Singleton<GuangBoModel>.Instance.PlayGuangBo();
			}
            // Each Show lengthens the cache lifetime by 30 seconds. RecycleUIView uses the total,
            // and DestroyUI resets it.
            UIData.ExtraCacheTime += 30;

            Singleton<UIModel>.Instance.OpenUIStartTime = -1;
            Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
		}

		/// <summary>
		/// Removing all listeners before adding UpdateView stops repeated Shows from stacking
		/// ticks. Overrides must call base to keep UpdateView ticking.
		/// </summary>
		protected virtual void InitAfterShow()
		{
			OnTickSignal.RemoveAllListeners();
			OnTickSignal.AddListener(UpdateView);
		}

		protected virtual void AfterInitAfterShow()
		{

		}

		protected virtual void UpdateView(float deltaTimeInSecond)
		{

		}

		/// <summary>
		/// Tick listeners are removed first, so UpdateView no longer runs during the hide tweens.
		/// </summary>
		public void Hide(bool isPlayTween = true,UnityAction completeAction = null)
		{
			OnTickSignal.RemoveAllListeners();
			OnHide();
			StopPerformUIActorGroup();
			IsBlocksRaycasts = false;
			_uiHideTweens = _uiHideTweens??transform.GetComponentsInChildren<UIHideTween>(true);
			ManagerMediator.TaskQueueManager.StopGroup(UIName+"DelayClose");
			// The first callback plays every hide tween in reverse. The second deactivates the
			// canvas and runs completeAction after a delay equal to the first tween's TotalTime
			// (never negative), or at once when no tween plays.
			ManagerMediator.TaskQueueManager.DelayAction(
				() =>
				{
					if (isPlayTween && null != _uiHideTweens && _uiHideTweens.Length != 0)
					{
						for (int i = 0; i < _uiHideTweens.Length; i++)
						{
							_uiHideTweens[i].PerformReverseActing();
						}
					}
				}, () =>
				{
					Canvas.gameObject.SetActiveSilent(false);
					completeAction?.Invoke();
					IsActive = false;
				}, (isPlayTween && null != _uiHideTweens && _uiHideTweens.Length != 0) ?
					Math.Max(0,_uiHideTweens[0].TotalTime) 
					: 0,
				UIName+"DelayClose");
			// The view is marked inactive and cached at once, while the canvas may stay visible
			// until the delayed callback runs.
			IsActive = false;

			RecycleUIView();
		}


		/// <summary>
		/// The guide effect is destroyed only while active, but the reference is cleared in every
		/// case.
		/// </summary>
		protected virtual void OnHide()
		{
			HideActor();
			Singleton<UIModel>.Instance.RemoveUI3DActorCamera(UIName);

			if (null != BeginnerGuideView && BeginnerGuideView.Active)
			{
				ManagerMediator.UIDynamicEffectManager.Destroy(BeginnerGuideView);
			}

			BeginnerGuideView = null;
		}
		#region Action
		/// <summary>
		/// Wraps a list so that one slot of UIActorGroups holds all groups of one type.
		/// </summary>
		[Serializable]
		public class UIActorGroupList
		{
			public List<TweenGroup> UIActorGroups = new List<TweenGroup>();

			public void Clear()
			{
				UIActorGroups.Clear();
			}
		} 
		/// <summary>
		/// Holds one slot per UIActorGroupType below Count. A slot stays null until a group of that
		/// type is filed.
		/// </summary>
		[NonSerialized]
		public List<UIActorGroupList> UIActorGroups;

		/// <summary>
		///  newGroup为null时重新抓取一次所有组
		/// </summary>
		/// <param name="newGroup"></param>
		public void RefreshUIActorGroup(TweenGroup newGroup = null)
		{
			// The slots are created on first call, all null.
			if (null == UIActorGroups)
			{
				UIActorGroups = new List<UIActorGroupList>();
				for (int i = 0; i < (int)UIActorGroupType.Count; i++)
				{
					UIActorGroups.Add(null);
				}
            }

			if (null == newGroup)
			{
				foreach (var list in UIActorGroups)
				{
					list?.Clear();
				}
			}

			// A group passed in is always filed under Default, whatever its own type. The earlier
			// groups are kept and not collected again.
			if (null != newGroup)
			{
				// The type is range-checked even though the group is then filed under Default.
				if (newGroup.UiActorGroupType < 0 || (int)newGroup.UiActorGroupType >= UIActorGroups.Count)
				{
					LogManager.LogError("The ui dynamic effect type is ", newGroup.UiActorGroupType,
						", gameObject is ", newGroup.name);
					return;
                }
				if(UIActorGroups[(int)UIActorGroupType.Default] == null)
				{
					UIActorGroups[(int)UIActorGroupType.Default] = new UIActorGroupList();
				}
				UIActorGroups[(int)UIActorGroupType.Default].UIActorGroups.Add(newGroup);

				return;
			}


			foreach (var list in UIActorGroups)
			{
				list?.Clear();
			}

			// Inactive children are included, and each group goes to the slot of its own type.
			// Groups with out-of-range types are logged and skipped.
			var findGroups = GetComponentsInChildren<TweenGroup>(true);
			if (null == findGroups)
			{
				return;
			}

			foreach (var group in findGroups)
			{
				if (null == group)
				{
					continue;
				}
				if (group.UiActorGroupType < 0 || (int)group.UiActorGroupType >= UIActorGroups.Count)
				{
					LogManager.LogError("The ui dynamic effect type is ", group.UiActorGroupType,
						", gameObject is ", group.name);
					continue;
				}
				if(UIActorGroups[(int)group.UiActorGroupType] == null)
				{
					UIActorGroups[(int)group.UiActorGroupType] = new UIActorGroupList();
				}
				UIActorGroups[(int)group.UiActorGroupType].UIActorGroups.Add(group);
			}
		}

		
		/// <summary>
		/// 播放 不播放子物体的动画
		/// </summary>
		public void PerformUIActorGroup(UIActorGroupType uiActorGroupType = UIActorGroupType.Default,bool isReverse = false)
		{
			// An unknown type or an empty slot does nothing. Disabled groups are skipped.
			if (null == UIActorGroups || uiActorGroupType < 0 || (int) uiActorGroupType >= UIActorGroups.Count)
			{
				return;
			}

			if (null == UIActorGroups[(int) uiActorGroupType]
			    || null == UIActorGroups[(int) uiActorGroupType].UIActorGroups)
			{
				return;
			}

			foreach (var group in UIActorGroups[(int) uiActorGroupType].UIActorGroups)
			{
				if (null == group || !group.enabled)
				{
					continue;
				}
				group.Play(isReverse);
			}
		}
		
		/// <summary>
		/// 停止播放 不停止子物体的动画
		/// </summary>
		public void StopPerformUIActorGroup(UIActorGroupType uiActorGroupType = UIActorGroupType.Default)
		{
			// Same checks as PerformUIActorGroup. Hide uses the Default type.
			if (null == UIActorGroups || uiActorGroupType < 0 || (int) uiActorGroupType >= UIActorGroups.Count)
			{
				return;
			}

			if (null == UIActorGroups[(int) uiActorGroupType] || null == UIActorGroups[(int) uiActorGroupType].UIActorGroups)
			{
				return;
			}

			foreach (var group in UIActorGroups[(int) uiActorGroupType].UIActorGroups)
			{
				if (null == group || !group.enabled)
				{
					continue;
				}
				group.StopPlay();
			}
		}

		/// <summary>
		/// Returns the longest TimeInSeconds in the slot, disabled groups included. Example: groups
		/// of 0.5 and 1.2 give 1.2. A missing or empty slot gives 0.
		/// </summary>
		public float GetUIActorGroupTime(UIActorGroupType uiActorGroupType = UIActorGroupType.Default)
		{
			if (null == UIActorGroups || uiActorGroupType < 0 || (int) uiActorGroupType >= UIActorGroups.Count)
			{
				return 0;
			}

			if (null == UIActorGroups[(int) uiActorGroupType]
			    || null == UIActorGroups[(int) uiActorGroupType].UIActorGroups)
			{
				return 0;
			}

			float result = 0;
			foreach (var group in UIActorGroups[(int) uiActorGroupType].UIActorGroups)
			{
				if (null == group)
				{
					continue;
				}
				result = Math.Max(result,group.TimeInSeconds);
			}

			return result;
		}

		#endregion
		public void OnClick(GameObject go, PointerEventData eventData)
		{
			// Unity's GetComponent returns null when the object has no EventTriggerListener, so
			// listeners may receive null.
			OnClickSignal.Dispatch(go.GetComponent<EventTriggerListener>());
		}

		protected virtual bool NeedShowCurrencyTiaoInUIView()
		{
			return true;
		}

		public void InitUIActor()
		{
			var rawImage = GetActorShow();
			if (null == rawImage)
			{
				return;
			}
			rawImage.gameObject.SetActiveSilent(true);
			// The texture is null when no camera is registered for this UIName.
			rawImage.texture = UI3DRenderTexture;
		}

		public void HideActor()
		{
			// The actor is destroyed even when there is no image. The camera is removed only when
			// there is one, though OnHide removes it anyway.
			if (null != ActorController)
			{
				ManagerMediator.ActorObjectManager.DestroyObjectImmediately(ActorController);
				ActorController = null;
			}
			var rawImage = GetActorShow();
			if (null == rawImage)
			{
				return;
			}
			rawImage.texture = null;
			rawImage.gameObject.SetActiveSilent(false);
			Singleton<UIModel>.Instance.RemoveUI3DActorCamera(UIName);
		}

		/// <summary>
		/// A coroutine. The previous actor is destroyed, the new one is created for this UIName's
		/// camera and loaded from the UI model pool at high priority, and only then is the image
		/// shown.
		/// </summary>
		public IEnumerator ShowUI3DActorAsync(Transform transformData,int modelId)
		{
			if (ActorController != null)
			{
				ManagerMediator.ActorObjectManager.DestroyObjectImmediately(ActorController);
				ActorController = null;
			}
			var rawImage = GetActorShow();
			if (null == rawImage)
			{
				LogManager.LogError("没有找到RawImage");
				yield break;
			}

			ActorController = ManagerMediator.ActorObjectManager.CreateUI3DActor(modelId, Singleton<UIModel>.Instance.GetUI3DActorCamera(UIName),
				new TransformHelper.TransformData(transformData));
			yield return ActorController.InstantiateAsync(true,
				ManagerMediator.UIModelPreloadedPrefabPoolManager, PrefabPoolManager.PrefabPriority.High);
			rawImage.texture = UI3DRenderTexture;
			rawImage.gameObject.SetActiveSilent(true);
		}

		/// <summary>
		/// Works like the model-id overload, but takes the actor from a prefab resource path.
		/// </summary>
		public IEnumerator ShowUI3DActorAsync(Transform transformData, string prefabResourcePath)
		{
			if (ActorController != null)
			{
				ManagerMediator.ActorObjectManager.DestroyObjectImmediately(ActorController);
				ActorController = null;
			}
			var rawImage = GetActorShow();
			if (null == rawImage)
			{
				LogManager.LogError("没有找到RawImage");
				yield break;
			}
			
			ActorController = ManagerMediator.ActorObjectManager.CreateUI3DActor(prefabResourcePath, Singleton<UIModel>.Instance.GetUI3DActorCamera(UIName),
				new TransformHelper.TransformData(transformData));
			yield return ActorController.InstantiateAsync(true
				,ManagerMediator.UIModelPreloadedPrefabPoolManager,PrefabPoolManager.PrefabPriority.High);
			rawImage.texture = UI3DRenderTexture;
			rawImage.gameObject.SetActiveSilent(true);
		
		}

		public class ShowParam
		{
			private readonly List<object> _params;

			/// <summary>
			/// The array's items are copied into a list the holder owns, so SetParam does not write
			/// back to the caller's array.
			/// </summary>
			public ShowParam(object[] param)
			{
				if (param == null)
				{
					_params = new List<object>();
				}
				else
				{
					_params = param.ToList();
				}
			}

			/// <summary>
			/// No bounds check: an index outside the list throws ArgumentOutOfRangeException.
			/// </summary>
			public bool IsTargetType<T>(int index)
			{
				return _params[index] is T;
			}

			public T GetParam<T>(int index, T defaultValue)
			{
				// An out-of-range index returns defaultValue. The explicit cast still throws when
				// the stored item is not a T.
				return (index >= 0 && index < _params.Count) ? (T) _params[index] : defaultValue;
			}

			/// <summary>
			/// The first parameter of type T, else null.
			/// </summary>
			public T GetParam<T>() where T : class
			{
				foreach (var param in _params)
				{
					if (param is T typedParam)
					{
						return typedParam;
					}
				}
				return null;
			}

			/// <summary>
			/// A negative index is ignored, and an index in range overwrites its item. Example:
			/// with 2 items, SetParam(4, x) calls Resize(5) with a factory returning x.
			/// </summary>
			public void SetParam<T>(int index, T value)
			{
				if (index < 0)
				{
					return;
				}
				if (index < _params.Count)
				{
					_params[index] = value;
				}
				else
				{
					_params.Resize(index + 1,()=>value);
				}
			}
		}
	}
}
