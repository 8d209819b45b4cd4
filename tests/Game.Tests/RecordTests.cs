/*
 * Checks persistence in GameRecord and PlayerPrefsSystem: values are written after one
 * CommonTests.StartManagers call and read back after a second call on the same data path, which
 * stands for the next run of the program. TestScene.NewDataPath gives each such test a fresh
 * directory, and the records end up in PlayerPrefs.json there. Objects are fetched again from
 * ManagerMediator or the singletons after the restart, and StartManagers also returns the captured
 * log for checks on logged messages.
 */
using System.IO;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The saved records over the real GameRecord, across two runs of the program
    /// (EngineHost.Reset between them, so the second run reads the PlayerPrefs file).
    /// </summary>
    public class RecordTests
    {
        [Fact]
        public void Records_AreReadBackByTheNextRun()
        {
            string dataPath = TestScene.NewDataPath();
            CommonTests.StartManagers(dataPath);
            var record = ManagerMediator.GameRecord;
            // The full overload stores channel and SDK data, which the short overload used after
            // the restart leaves unchanged.
            record.SaveAccountInfo("player1", "secret", "channel7", new SDKData { UserId = "u1", Token = "t1" });
            record.SetSystemSettingPlayerInfo(1, "Alice", "9");
            // The same server id overwrites its entry, so level 9 is replaced by 10.
            record.SetSystemSettingPlayerInfo(1, "Alice", "10");
            record.SetSystemSettingPlayerInfo(2, "Bob", "20");
            record.System.SetServerIds(2);
            Assert.Equal(2, record.System.LastServerId);
            record.SaveSystem();
            record.RoleId = 1;
            record.Role.Gold = 99;
            record.Role.HaveBall.Add(3);
            record.SaveRole();
            Assert.True(File.Exists(Path.Combine(dataPath, "PlayerPrefs.json")));

            // Second start on the same path; the record has to be fetched again from
            // ManagerMediator.
            CommonTests.StartManagers(dataPath);
            record = ManagerMediator.GameRecord;
            record.SaveAccountInfo("player1", "secret2");
            Assert.Equal("player1", record.System.LastAccount);
            // Only the password changed; channel and SDK data survive from the first run.
            Assert.Equal(("secret2", "channel7", "u1", "t1"),
                (record.Account.LastPassword, record.Account.LastChannel, record.Account.SDKData.UserId, record.Account.SDKData.Token));
            Assert.Equal(("Alice", "10"), (record.System.AccountServerInfoList[1].RoleName, record.System.AccountServerInfoList[1].RoleLevel));
            Assert.Equal(("Bob", "20"), (record.System.AccountServerInfoList[2].RoleName, record.System.AccountServerInfoList[2].RoleLevel));
            Assert.Contains("\"_lastServerId\":2", PlayerPrefs.GetString("SystemSetting"));
            // The server dictionary is serialized as parallel _keys and _values arrays, keys in
            // insertion order.
            Assert.Contains("\"AccountServerInfoList\":{\"_keys\":[1,2],\"_values\":[{", PlayerPrefs.GetString("SystemSetting"));
            record.RoleId = 1;
            Assert.Equal(99, record.Role.Gold);
            // The list comes back as 0 then 3: a 0 sits ahead of the 3 that was added.
            Assert.Equal(new[] { 0, 3 }, record.Role.HaveBall);
        }

        [Fact]
        public void Start_LoadsRoleOneIntoTheOneGameRecord()
        {
            string dataPath = TestScene.NewDataPath();
            CommonTests.StartManagers(dataPath);
            ManagerMediator.GameRecord.RoleId = 1;
            ManagerMediator.GameRecord.Role.Gold = 77;
            ManagerMediator.GameRecord.SaveRole();

            // Starting the full game on that path leaves role 1 loaded, with the saved gold.
            TestScene.Start(dataPath: dataPath);
            Assert.Equal(1, ManagerMediator.GameRecord.RoleId);
            Assert.Equal(77, ManagerMediator.GameRecord.Role.Gold);
        }

        [Fact]
        public void ServerIds_KeepTheNewestTwelveAndLastServerFallsBackToTheList()
        {
            CommonTests.StartManagers();
            var system = ManagerMediator.GameRecord.System;
            // A fresh record reports server 1 as the last server before any id is set.
            Assert.Equal(1, system.LastServerId);
            system.SetServerIds(99);
            system.SetServerIds(3);
            Assert.Equal(3, system.LastServerId);

            var redPoints = Singleton<UIRedPointManager>.Instance;
            // Red point 801 is switched on here and is found off after the server id calls below.
            redPoints.InitRedPoint(801, 0, 0);
            redPoints.SetRedPoint(801, true);
            // Thirteen ids from 101 to 113 are pushed; only the newest twelve stay, newest first,
            // so 113 is at index 0, 102 at index 11, and 101 (with the earlier 99 and 3) is
            // dropped.
            for (int id = 101; id <= 113; id++)
                system.SetServerIds(id);
            Assert.Equal(SystemSetting.MaxServerCount, system.ServerIds.Count);
            Assert.Equal((113, 102), (system.ServerIds[0], system.ServerIds[11]));
            // Re-adding 105 moves it to the front without growing the list; 102 stays last.
            system.SetServerIds(105);
            Assert.Equal((12, 105, 102), (system.ServerIds.Count, system.ServerIds[0], system.ServerIds[11]));
            Assert.False(redPoints.GetShowOrHideRedPointByRedId(801));
        }

        [Fact]
        public void PlayerPrefsSystem_ValueListsSurviveARestart()
        {
            string dataPath = TestScene.NewDataPath();
            CommonTests.StartManagers(dataPath);
            var prefs = Singleton<PlayerPrefsSystem>.Instance;
            prefs.SetValueList("ints", new[] { 1, 2, 3 });
            prefs.SetValueList("floats", new[] { 1.5f, 2.5f });
            prefs.SetValueList("strings", new[] { "a", "b" });

            CommonTests.StartManagers(dataPath);
            // GetValueList pads to the requested length with the given default: three ints stored
            // and four asked gives a trailing -1, and a length of 0 gives null.
            Assert.Equal(new[] { 1, 2, 3, -1 }, prefs.GetValueList("ints", 4, -1));
            Assert.Equal(new[] { 1.5f, 2.5f }, prefs.GetValueList("floats", 2, 0f));
            Assert.Equal(new[] { "a", "b" }, prefs.GetValueList("strings", 2, ""));
            Assert.Null(prefs.GetValueList("ints", 0, -1));
        }

        [Fact]
        public void SaveRole_BeforeARoleIdLogsAndSavesNothing()
        {
            var log = CommonTests.StartManagers();
            ManagerMediator.GameRecord.SaveRole();
            // Saving before a role id is set only logs this message.
            Assert.Contains("Log:SaveRole _roleId is invalid!（可能调用时机太早）", log);
            // No entry is written under the key "-1".
            Assert.False(PlayerPrefs.HasKey("-1"));
        }
    }
}
