/*
 * Runs callbacks at a set time of day, measured against the centre server clock from
 * CentreServerSystemTimeManager. AddObserver parses the time, pairs the callback with a
 * last-refresh stamp and stores both under a new key in _observers. Each call to Tick fires every
 * pair whose reset has come since its stamp, then restamps it with the server time.
 * GetNextRefreshTime and GetNextRefreshIntervalTime read the same stamps to report a pending or
 * upcoming reset. Registration needs an initialised server time, so it belongs after login, and
 * OnHumanLogout empties every callback list.
 */
using System;
using UnityEngine;
using IFix;
using System.Collections.Generic;
using com.bribevex.Table;
using System.Linq;

namespace com.bribevex.Common
{
	//中央服务器每日刷新时间管理
	public class CentreServerDailyRefreshTimeManager
	{	
		public void OnLoadTable()
		{
			// When IFix reports a patch for this id, the patched body runs instead and the method
			// returns; every method and getter here opens with the same check.
			if (IFix.WrappersManagerImpl.IsPatched(881))
			{
				IFix.WrappersManagerImpl.GetPatch(881).__Gen_Wrap_1(this); 
				return;
			}
		}

		public void OnHumanLogout()
		{
			if (IFix.WrappersManagerImpl.IsPatched(1674))
			{
				IFix.WrappersManagerImpl.GetPatch(1674).__Gen_Wrap_1(this); 
				return;
			}
			// Only the callback lists are emptied; the entries stay in _observers, so their keys
			// still resolve and Valid stays true, but Tick has nothing left to call.
			foreach (var observer in _observers)
			{
				observer.Value.OnHumanLogout();
			}
		}
		/// <summary>
		/// An int.MaxValue lastRefreshTime means none was given, and the current server time is
		/// used instead, so the first refresh comes at the next occurrence of timeString. Returns
		/// the observer's key for GetNextRefreshTime and GetNextRefreshIntervalTime.
		/// </summary>
		public string AddObserver(string timeString, Action refreshAction, long lastRefreshTime = int.MaxValue)
		{
			if (IFix.WrappersManagerImpl.IsPatched(2157))
			{
				IFix.WrappersManagerImpl.GetPatch(2157).__Gen_Wrap_178(this, timeString, refreshAction, lastRefreshTime); 
				return null;
			}
			string guid = ManagerMediator.GuidGenerator.GenerateGUID(ObjectType.Observer).ToString();
			// 服务器时间读过配置，并且是可以读取到时间的情况
			if (int.MaxValue == ManagerMediator.CentreServerSystemTimeManager.ServerTime)
            {
				// int.MaxValue is the sentinel for a server time not yet received, so nothing is
				// stored and the caller gets a null key.
				LogManager.LogError("服务器时间未初始化，说明还未登陆，那你不能在这个时刻注册，改到OnHumanLogin去注册");
				return null;
            }
			// 如果是非服务器时间，检测是否为指定时间
			long useTime = (int.MaxValue != lastRefreshTime) ? lastRefreshTime : ManagerMediator.CentreServerSystemTimeManager.ServerTime;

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
					// An unparsable string throws from TimeSpan.Parse here, before anything is
					// stored.
					TimeSpan = TimeSpan.Parse(timeString),
					Valid = true,
				},
			});

			// 注册  刷新时间
			if (_observers.ContainsKey(guid) == false)
            { 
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
			if (IFix.WrappersManagerImpl.IsPatched(2158))
			{
				IFix.WrappersManagerImpl.GetPatch(2158).__Gen_Wrap_179(this, refreshAction, lastRefreshTime); 
				return;
			}
			// Uses three seconds past midnight and discards the returned key, so this observer
			// cannot be passed to the query methods.
			AddObserver("00:00:03", refreshAction, lastRefreshTime);
        }

		
        public void Tick()
        {
            if (IFix.WrappersManagerImpl.IsPatched(916))
            {
                IFix.WrappersManagerImpl.GetPatch(916).__Gen_Wrap_1(this); 
                return;
            }
            // Each time element applies one check: the weekday overload of NeedReset for a weekly
            // element, and the time-of-day overload otherwise, with the other clause simply true.
            // Pairs are judged separately. After the callback runs, LastRefreshTime is stamped
            // with ServerTime, and that stamp stops the same reset firing again on the next Tick.
            foreach (var observer in _observers)
			{
				if (observer.Value.Valid == false)
					continue;

				// 获取时间配置(不止一个，可能多个)
				foreach (var time in observer.Value.TimeSpans.Elements)
				{
					// 针对每一个时间配置，都需要调用对应刷新时间回调
					foreach( var pair in observer.Value.ActionPairs)
						if ( (time.IsWeek == false || ManagerMediator.CentreServerSystemTimeManager.NeedReset(time.WeekDay, time.TimeSpan, pair.LastRefreshTime)) &&
							(time.IsWeek == true || ManagerMediator.CentreServerSystemTimeManager.NeedReset(time.TimeSpan, pair.LastRefreshTime)))
						{
							// 刷新
							pair.Action();

							// 纪录刷新时间
							pair.LastRefreshTime = ManagerMediator.CentreServerSystemTimeManager.ServerTime;
						}

				}
			}
		}

        /// <summary>
        /// Returns the reset time from GetLastResetTime for the first element and callback where
        /// that reset lies after the callback's LastRefreshTime and before now, meaning it has not
        /// been handled. Example: reset 1000, LastRefreshTime 900 and ServerTime 1200 give 1000;
        /// with LastRefreshTime 1100 the result is int.MaxValue.
        /// </summary>
        public long GetNextRefreshTime(string observerName)
		{
			if (IFix.WrappersManagerImpl.IsPatched(2159))
			{
				return IFix.WrappersManagerImpl.GetPatch(2159).__Gen_Wrap_153(this, observerName); 
			}
			if (!_observers.TryGetValue(observerName, out var observer) || !observer.Valid)
				return int.MaxValue;

			foreach (var time in observer.TimeSpans.Elements)
			{
				long resetTime = ManagerMediator.CentreServerSystemTimeManager.GetLastResetTime(time.TimeSpan);
				foreach (var pair in observer.ActionPairs)
				{
					if(resetTime > pair.LastRefreshTime && resetTime < ManagerMediator.CentreServerSystemTimeManager.ServerTime)
					{
						return resetTime;
					}
				}
			}
			return int.MaxValue;
		}

		/// <summary>
		/// When a reset is pending, the reset time is divided by 1000, from ms to s. Otherwise it
		/// returns the time left until the first configured time.
		/// </summary>
		public long GetNextRefreshIntervalTime(string observerName)
		{
			if (IFix.WrappersManagerImpl.IsPatched(2160))
			{
				return IFix.WrappersManagerImpl.GetPatch(2160).__Gen_Wrap_153(this, observerName); 
			}
			if (!_observers.TryGetValue(observerName, out var observer) || !observer.Valid)
				return int.MaxValue;

			foreach (var time in observer.TimeSpans.Elements)
			{
				if (ManagerMediator.CentreServerSystemTimeManager.TryGetTodayResetTime(time.TimeSpan, out var resetTime))
				{
					foreach (var pair in observer.ActionPairs)
					{
						if (resetTime > pair.LastRefreshTime && resetTime < ManagerMediator.CentreServerSystemTimeManager.ServerTime)
						{
							return resetTime / 1000;
						}
					}
				}
				
			}
			// The fallback looks only at the first time element; First() throws if the list is
			// empty.
			return ManagerMediator.CentreServerSystemTimeManager.GetCurrentTimeToTargetTime(observer.TimeSpans.Elements.First().TimeSpan);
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
					if (IFix.WrappersManagerImpl.IsPatched(917))
					{
						return IFix.WrappersManagerImpl.GetPatch(917).__Gen_Wrap_6(this); 
					}
					return TimeSpans != null && ActionPairs != null;
				}
			}

			public void OnHumanLogout()
            {
				if (IFix.WrappersManagerImpl.IsPatched(1675))
				{
					IFix.WrappersManagerImpl.GetPatch(1675).__Gen_Wrap_1(this); 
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
