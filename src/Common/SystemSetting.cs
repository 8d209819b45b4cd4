/*
 * Holds device-wide settings that GameRecord serializes under one fixed key. These are the last
 * account name, a most-recent-first list of visited server ids capped at MaxServerCount,
 * per-server role name and level, audio, vibration and quality switches, and play-time values.
 * LastServerId resolves the server to show by checking visited ids against the server list
 * configuration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 系统设置
    /// </summary>
    public class SystemSetting : JsonData
    {
        public bool EnteredGame;
        /// <summary>
        /// 上次进入的服务器
        /// </summary>
        [SerializeField]
        private int _lastServerId = 0;

        public const int MaxServerCount = 12;

        /// <summary>
        /// 之前登录过的服务器Id
        /// </summary>
        public List<int> ServerIds = null;

        public String LastAccount = string.Empty;

        public int PreLastServerId = -1;

        public int LastServerId
        {
            get
            {
                // Walks ServerIds from the most recent and caches the first id the server list
                // config still contains. If none matches, an earlier cached id is kept. Only when
                // the cache is 0 does it fall back to the config's first server, or -1 when the
                // config has none. E.g. ServerIds [7, 3] with 7 gone from the config yields 3.
                if (ServerIds != null)
                {
                    foreach (int id in ServerIds)
                    {
                        if (ManagerMediator.ConfigManager.ServerListConfig.ExistId(id))
                        {
                            _lastServerId = id;
                            break;
                        }
                    }
                }
                
                if (_lastServerId == 0)
                {
                    _lastServerId = GetDefaultServerID();
                }

                return _lastServerId;
            }
        }

        public void SetServerIds(int id)
        {
            if(ServerIds == null)
            {
                ServerIds = new List<int>();                
            }

            // Moves a known id to the front. A new id added to a list already holding 12 first
            // drops the oldest entry at the end. E.g. 12 ids plus new id 5: the last entry is
            // removed and 5 is inserted at index 0, leaving 12.
            if (ServerIds.Contains(id))
            {
                ServerIds.Remove(id);    
            }else if (ServerIds.Count >= MaxServerCount)
            {
                var last = ContainerUtils.Last(ServerIds);
                ServerIds.Remove(last);
            }
            
            ServerIds.Insert(0, id);

            // Red-point state is cleared on every server selection, even when the id was already
            // first.
            Singleton<Context.UI.UIRedPointManager>.Instance.Clear();
        }

        /// <summary>
        /// 获得Game/GameListConfig中的第1个服务器Id. 没有时返回-1
        /// </summary>
        /// <returns></returns>
        public int GetDefaultServerID()
        {
            ServerListConfig.ServerInfo firstServer=ManagerMediator.ConfigManager.ServerListConfig.GetFirstServer();
            if(firstServer != null)
            {
                return firstServer.Id;
            }
            return -1;
        }

        /// <summary>
        /// 每个服务器对应的个人角色数据信息
        /// </summary>
        public AccountServerDataSerializableDictionary AccountServerInfoList = new AccountServerDataSerializableDictionary();

        /// <summary>
        /// 是否上传日志文件(外网使用,内网应当不上传日志文件)
        /// </summary>
        public bool IsUploadLogFiles = true;
        
        /// <summary>
        /// 启动音效(UI交互时的音乐)
        /// </summary>
        public bool IsSoundEffectOn = true;
        /// <summary>
        /// 震动开关
        /// </summary>
        public bool IsShakeEffectOn = true;

        public QualityLevel QualityLevel;
        public bool IsMusicOn;

        // ====================================================
        public string Name;
        public string IdCard;
        // 今天累积在线时间
        public int TodayOnlineTime;
        // 停止游戏时间
        public long StopTime;
        // 允许游戏时间
        public long EndTime;

        [Serializable]
        public class AccountServerData
        {
            public string RoleName;
            public string RoleLevel;

            /// <summary>
            /// The second argument becomes RoleLevel, which is kept as text.
            /// </summary>
            public AccountServerData(String roleName,String value)
            {
                RoleName = roleName;
                RoleLevel = value;
            }
        }
       
    }
}
