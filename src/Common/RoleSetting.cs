/*
 * Holds one role's progress, currency, owned cosmetics and turntable state as a JsonData subclass.
 * GameRecord serializes it to JSON under the role id key. Owned items are kept as lists of ids,
 * and each equipped item is a single id.
 */
using System.Collections.Generic;
using com.bribevex.Scenes;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 用户其他数据信息
    /// </summary>
    public class RoleSetting : JsonData
    {
        public bool First;                      //是否第一次进战场（用于遮罩引导，第一次显示左上角商店，第2次显示头像）
        
        public int Level;                       //玩家当前关卡等级
        public int Stage;                       //玩家当前章节等级
        public int Progress;                    //携带每关的进度分数

        public int CurrentNum;                  //当前星球炸弹发射的数量
        public int HighScore;                   //当前星球挑战的的最高分
        public int CurrentScore;                //星球挑战的的当前分数
        public int Gold;                        //金币数量

        public List<int> BallDatas;             //跨关卡的炸弹信息（用作计入地图传给战斗服使用）
        public List<int> HaveBall;              //拥有的球皮数据信息
        public List<int> HaveTableIcon;         //拥有的头像数据信息

        public int SelectBall;                  //当前背装备的球皮
        public int SelectTableIcon;             //当前装备的头像

        public List<int> HaveTable;             //拥有的背景板（半身）
        public int SelectTable;                 //当前装备的背景板（半身）

        public bool FirstRedPacketIsGet;            //玩家第一次是否领取红包

        public long LastTimeTurntable;                 //上一次免费抽奖时间
        public int RemainTimesTurntable;               //剩余免费抽奖次数
        public bool BeginnerGuidFirstLevel = false;    //转盘红包活动引导是否已经执行
        public int TurntableTimes = 0;                 //当前仪表盘的次数
        public int TurntableRewardTimes = 0;           //当前仪表盘已经奖励的次数(用于仪表盘的奖品的概率可控)

        public int ColorBall;                   //彩球的使用权    0 表示未购买    1表示已购买
        public int Boom;                        //火箭球的使用权   0 表示未购买    1表示已购买
        public bool HaveAgreement = false;

        /// <summary>
        /// 默认的跑马灯广播的队列文本的类型[每一次请求login时代表Client/Server协同操作的数据]
        /// </summary>
        public int DefaultGuangBoInfoIndex = 0;


        /// <summary>
        /// Sets the defaults for a new role, which GameRecord creates when no saved data exists.
        /// First starts true, and each owned list starts with id 0. That matches the zero default
        /// of SelectBall, SelectTableIcon and SelectTable, so the equipped items start out among
        /// the owned ones. BallDatas starts empty.
        /// </summary>
        public RoleSetting()
        {
            First = true;
            BallDatas = new List<int>();
            HaveBall = new List<int>
            {
                0,
            };
            HaveTableIcon = new List<int>
            {
                0
            };
            HaveTable = new List<int>
            {
                0
            };
        }
    }
}
