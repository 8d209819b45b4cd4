/*
 * Runs callbacks once a reset time of day has passed, measured by
 * ManagerMediator.SystemTimeManager, using the same scheme as CentreServerDailyRefreshTimeManager.
 * AddObserver stores a parsed time and a stamped callback under a new key, and each Tick call
 * fires the callbacks whose reset has come and restamps them. GetNextRefreshIntervalTime reads
 * those stamps by key. Registration must wait for the server time, and OnHumanLogout empties every
 * callback list while keeping the keys.
 */
using System;
using UnityEngine;
using com.bribevex.Table;
using IFix;
using System.Collections.Generic;
using System.Linq;

namespace com.bribevex.Common
{
	//每日刷新时间管理
	public class DailyRefreshTimeManager
	{	
		public void OnLoadTable()
		{
			// If IFix has a patch for this id, it runs in place of the body; all members here
			// start this way.
			if (IFix.WrappersManagerImpl.IsPatched(880))
			{
				IFix.WrappersManagerImpl.GetPatch(880).__Gen_Wrap_1(this); 
				return;
			}
		}

		public void OnHumanLogout()
		{
			if (IFix.WrappersManagerImpl.IsPatched(1672))
			{
				IFix.WrappersManagerImpl.GetPatch(1672).__Gen_Wrap_1(this); 
				return;
			}
			foreach (var observer in _observers)
			{
				observer.Value.OnHumanLogout();
			}
		}
		/// <summary>
		/// An int.MaxValue last-refresh time means "use now", so nothing fires until the next
		/// occurrence of timeString. Returns the observer's key for GetNextRefreshIntervalTime.
		/// </summary>
		public string AddObserver(string timeString, Action refreshAction, long lastRefreshTime = int.MaxValue)
		{
			if (IFix.WrappersManagerImpl.IsPatched(1230))
			{
				IFix.WrappersManagerImpl.GetPatch(1230).__Gen_Wrap_178(this, timeString, refreshAction, lastRefreshTime); 
				return null;
			}
			string guid = ManagerMediator.GuidGenerator.GenerateGUID(ObjectType.Observer).ToString();
			// 服务器时间读过配置，并且是可以读取到时间的情况
			if (int.MaxValue == ManagerMediator.SystemTimeManager.ServerTime)
            {
				// ServerTime still at int.MaxValue means no server time yet; the error is logged
				// and null returned, so callers must handle a missing key.
				LogManager.LogError("服务器时间未初始化，说明还未登陆，那你不能在这个时刻注册，改到OnHumanLogin去注册");
				return null;
            }
			// 如果是非服务器时间，检测是否为指定时间
			long useTime = (int.MaxValue != lastRefreshTime) ? lastRefreshTime : ManagerMediator.SystemTimeManager.ServerTime;

			var observeData = new RefreshData.RefreshAction()
			{
				LastRefreshTime = useTime,
				Action = refreshAction,
			};
			// 每日时间
			var timeSpans = new TimeSpanOfDayArray(new List<TimeSpanOfDayArrayElement>
			{
				new TimeSpanOfDayArrayElement
				{
					// A single parsed time becomes the whole schedule; an unparsable string throws
					// here.
					TimeSpan = TimeSpan.Parse(timeString),
					Valid = true,
				},
			});

			// 注册  刷新时间
			if (_observers.ContainsKey(guid) == false)
            { 
                // A new entry holds one time element and one callback; the else path would swap
                // the time list and append the callback for a repeated key.
                _observers.Add(guid, new RefreshData
                {
                    TimeSpans = new WeekTimeSpanOfDayArray(timeSpans),
                    ActionPairs = new List<RefreshData.RefreshAction>{observeData},
                });
			}
			else
			{
				_observers[guid].TimeSpans = new WeekTimeSpanOfDayArray(timeSpans);
				_observers[guid].ActionPairs.Add(observeData);
			}
			return guid;
		}
	
		public void AddZeroObserver(Action refreshAction, long lastRefreshTime = int.MaxValue)
        {
			if (IFix.WrappersManagerImpl.IsPatched(1229))
			{
				IFix.WrappersManagerImpl.GetPatch(1229).__Gen_Wrap_179(this, refreshAction, lastRefreshTime); 
				return;
			}
			// Midnight exactly, unlike the centre-server variant's 00:00:03; the returned key is
			// dropped.
			AddObserver("00:00:00", refreshAction, lastRefreshTime);
        }

		
        public void Tick()
        {
            if (IFix.WrappersManagerImpl.IsPatched(903))
            {
                IFix.WrappersManagerImpl.GetPatch(903).__Gen_Wrap_1(this); 
                return;
            }
            // For each valid entry, every time element is tested against each callback's own
            // LastRefreshTime. Weekly elements use the weekday NeedReset and all others the
            // time-of-day one. A callback that fires is restamped with ServerTime, so it waits for
            // the next reset.
            foreach (var observer in _observers)
			{
				if (observer.Value.Valid == false)
					continue;

				// 获取时间配置(不止一个，可能多个)
				foreach (var time in observer.Value.TimeSpans.Elements)
				{
					// 针对每一个时间配置，都需要调用对应刷新时间回调
					foreach( var pair in observer.Value.ActionPairs)
						if ( (time.IsWeek == false || ManagerMediator.SystemTimeManager.NeedReset(time.WeekDay, time.TimeSpan, pair.LastRefreshTime)) &&
							(time.IsWeek == true || ManagerMediator.SystemTimeManager.NeedReset(time.TimeSpan, pair.LastRefreshTime)))
						{
							// 刷新
							pair.Action();

							// 纪录刷新时间
							pair.LastRefreshTime = ManagerMediator.SystemTimeManager.ServerTime;
						}

				}
			}
		}

        /// <summary>
        /// Returns seconds, from resetTime / 1000, when a reset has passed but not been handled
        /// yet. Otherwise it returns the time until the first configured time. Unknown keys give
        /// int.MaxValue.
        /// </summary>
        public long GetNextRefreshIntervalTime(string observerName)
        {
			if (IFix.WrappersManagerImpl.IsPatched(2163))
			{
				return IFix.WrappersManagerImpl.GetPatch(2163).__Gen_Wrap_153(this, observerName); 
			}
			if (!_observers.TryGetValue(observerName, out var observer) || !observer.Valid)
				return int.MaxValue;

			foreach (var time in observer.TimeSpans.Elements)
			{
				// Only elements for which TryGetTodayResetTime yields a time are checked for a
				// pending, unhandled reset.
				if (ManagerMediator.SystemTimeManager.TryGetTodayResetTime(time.TimeSpan, out var resetTime))
				{
					foreach (var pair in observer.ActionPairs)
					{
						if (resetTime > pair.LastRefreshTime && resetTime < ManagerMediator.SystemTimeManager.ServerTime)
						{
							return resetTime / 1000;
						}
					}
				}
			}
			// Falls back to the first element's time; First() throws on an empty list.
			return ManagerMediator.SystemTimeManager.GetCurrentTimeToTargetTime(observer.TimeSpans.Elements.First().TimeSpan);
		}
        private readonly Dictionary<String, RefreshData> _observers = new Dictionary<string, RefreshData>();

		
        public class RefreshData
		{
			public List<RefreshAction> ActionPairs;
			public bool IsDaily;
			public WeekTimeSpanOfDayArray TimeSpans;

			public bool Valid
			{
				get
				{
					if (IFix.WrappersManagerImpl.IsPatched(904))
					{
						return IFix.WrappersManagerImpl.GetPatch(904).__Gen_Wrap_6(this); 
					}
					// Tick and GetNextRefreshIntervalTime skip entries lacking either list.
					return TimeSpans != null && ActionPairs != null;
				}
			}

			public void OnHumanLogout()
            {
				if (IFix.WrappersManagerImpl.IsPatched(1673))
				{
					IFix.WrappersManagerImpl.GetPatch(1673).__Gen_Wrap_1(this); 
					return;
				}
				ActionPairs.Clear();
			}

			public class RefreshAction
			{
				public long LastRefreshTime;
				public Action Action;
			}

		}
	}
}
