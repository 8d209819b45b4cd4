/*
 * Caches three JSON-serialized setting objects and persists them through PlayerPrefsSystem: system
 * settings under a fixed key, account settings under the account name held in
 * SystemSetting.LastAccount, and role data under the decimal text of the role id. Construction
 * loads the system settings, and nothing here clears them, so System is not null afterwards.
 * Account data loads lazily on the first Account read, and role data loads whenever RoleId is set.
 * Save writes all three records, each write flushing the store, and each part skips itself while
 * its key is unknown.
 */
using com.bribevex.Context.UI;
using UnityEngine;
using QualityLevel = com.bribevex.Context.UI.QualityLevel;


namespace com.bribevex.Common
{
    public class GameRecord
    {
        private const string _systemSettingKey = "SystemSetting";
        private SystemSetting _system;
        private AccountSetting _account;
        private RoleSetting _role;

        /// <summary>
        /// 系统设置
        /// </summary>
        public SystemSetting System
        {
            get
            {
                if(_system == null)
                {
                    LoadSystem();
                }
                return _system;
            }
        }

        /// <summary>
        /// 帐号设置
        /// </summary>
        public AccountSetting Account
        {
            get
            {
                // _system is set by the constructor, so in practice the record loads on the first
                // read, keyed by the last account name stored in the system settings.
                if(_account == null && _system != null)
                {
                    LoadAccount(System.LastAccount);
                }
                return _account;
            }
        }

        /// <summary>
        /// 角色设置(玩家的游戏数据信息)
        /// </summary>
        public RoleSetting Role
        {
            get
            {
                if(_role == null)
                {
                    LoadRole();
                }
                return _role;
            }
        }

        /// <summary>
        /// -1 means no role is selected; LoadRole and SaveRole both refuse to touch storage while
        /// it holds this value.
        /// </summary>
        private long _roleId = -1;
        /// <summary>
        /// 角色id
        /// </summary>
        public long RoleId
        {
            get { return _roleId; }
            set
            {
                _roleId = value;
                // Setting the id reloads the role at once and replaces any cached RoleSetting;
                // e.g. RoleId = 1001 reads the key "1001".
                LoadRole();
            }
        }

        public GameRecord()
        {
            Load();
        }

        private void Load()
        {
            LoadSystem();
        }

        public void SaveAccountInfo(string account, string password)
        {
            // Channel and SDK data come from the account record cached at call time, read through
            // Account before any switch happens, so a new account name inherits those values.
            SaveAccountInfo(account, password, Account.LastChannel, Account.SDKData);
        }

        public void SaveAccountInfo(string account, string password, string channelID, SDKData sdkData)
        {
            if (string.IsNullOrEmpty(account))
            {
                return;
            }
            if (_system == null)
            {
                LoadSystem();
            }
            // On an account switch, LastAccount is updated first because SaveAccount keys on it.
            // The cached account is then dropped so the new name's record is read, and a cached
            // role is reloaded from storage under the unchanged role id.
            if (System.LastAccount != account)
            {
                System.LastAccount = account;
                _account = null;
                if (_role != null)
                {
                    LoadRole();
                }
                Singleton<UIRedPointManager>.Instance.Clear();
            }
            if (_account == null)
            {
                LoadAccount(account);
            }
            // These three fields overwrite whatever the loaded record held; Save then writes
            // system, account and role in one pass.
            _account.LastPassword = password;
            _account.LastChannel = channelID;
            _account.SDKData = sdkData;
            
            Save();
        }

        /// <summary>
        ///  保存
        /// </summary>
        public void Save()
        {
            // SaveAccount needs _system.LastAccount as its key, so the system record is written
            // alongside it; each call writes and flushes on its own.
            SaveSystem();
            SaveAccount();
            SaveRole();
        }

        /// <summary>
        /// 载入系统设置
        /// </summary>
        public void LoadSystem()
        {
            string value = Load(_systemSettingKey);            
            // Missing data, or JSON that does not yield a SystemSetting, falls back to a fresh
            // default instance.
            _system = string.IsNullOrEmpty(value) ? null : JsonUtil.ImportFromJsonContent(value, typeof(SystemSetting)) as SystemSetting;
            _system = _system ?? new SystemSetting();
        }

        /// <summary>
        /// 保存系统设置
        /// </summary>
        public void SaveSystem()
        {
            if (_system == null)
            {
                return;
            }
            Save(_systemSettingKey, JsonUtil.ToJson(_system, false));
        }

        /// <summary>
        /// 载入帐号设置
        /// </summary>
        public void LoadAccount(string account)
        {
            string json = Load(account);
            // Same fallback as LoadSystem: an unknown account name gives a default AccountSetting.
            // This only replaces the cache and does not change LastAccount.
            _account = string.IsNullOrEmpty(json) ? null : JsonUtil.ImportFromJsonContent(json, typeof(AccountSetting)) as AccountSetting;
            _account = _account ?? new AccountSetting();            
        }

        /// <summary>
        /// 保存帐号设置
        /// </summary>
        public void SaveAccount()
        {
            // Without a recorded last account there is no key to write under, so the account is
            // not saved.
            if(_account == null || _system == null || string.IsNullOrEmpty(_system.LastAccount))
            {
                return;
            }            
            Save(_system.LastAccount, JsonUtil.ToJson(_account, false));
        }

        /// <summary>
        /// 载入角色设置
        /// </summary>
        private void LoadRole()
        {
            if (_role == null)
            {
                _role = new RoleSetting();
            }

            // An empty RoleSetting stays cached even while the id is unset, so Role does not
            // return null in that case.
            if (_roleId == -1)
            {
                LogManager.LogError("LoadRole _roleId is invalid!");
                return;
            }
            string value = Load(_roleId.ToString());
            if (!string.IsNullOrEmpty(value))
            {
                _role = JsonUtil.ImportFromJsonContent(value, typeof(RoleSetting)) as RoleSetting;
            }
            else
            {
                _role = new RoleSetting();
            }
        }

        /// <summary>
        /// 保存角色设置
        /// </summary>
        public void SaveRole()
        {
            // Calls made before RoleId is assigned only log and write nothing.
            if(_roleId == -1)
            {
                LogManager.Log("SaveRole _roleId is invalid!（可能调用时机太早）");
                return;
            }
            if (_role == null)
            {
                return;
            }
            Save(_roleId.ToString(), JsonUtil.ToJson(_role, false));
        }

        private string Load(string key)
        {
            // Missing keys read as an empty string, which the loaders treat as no saved data.
            return Singleton<PlayerPrefsSystem>.Instance.GetString(key, "");
        }

        private void Save(string sKey, string sValue)
        {
            // Passing true flushes PlayerPrefs after every single write.
            Singleton<PlayerPrefsSystem>.Instance.SetString(sKey, sValue, true);
        }

        /// <summary>
        /// 保存登录服的列表
        /// </summary>
        /// <param name="lastServerId"></param>
        /// <param name="playerName"></param>
        /// <param name="playerLevel"></param>
        public void SetSystemSettingPlayerInfo(int lastServerId , string playerName = "" , string playerLevel = "")
        {
            //保存一下登录服列表
            if (ManagerMediator.GameRecord.System.AccountServerInfoList.ContainsKey(lastServerId))
            {
                // Updates the entry for a server that is already listed, or adds one keyed by the
                // server id. Name and level are stored as given, which is empty strings by
                // default.
                ManagerMediator.GameRecord.System.AccountServerInfoList[lastServerId].RoleName = playerName;
                ManagerMediator.GameRecord.System.AccountServerInfoList[lastServerId].RoleLevel = playerLevel;
            }
            else
            {
                ManagerMediator.GameRecord.System.AccountServerInfoList.Add(lastServerId, new SystemSetting.AccountServerData(playerName, playerLevel));
            }

            // Only the system record is persisted here; account and role data are untouched.
            SaveSystem();
        }

 
    }

 }
