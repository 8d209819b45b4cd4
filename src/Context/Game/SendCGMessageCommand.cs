using com.bribevex.Context;

namespace com.bribevex.Context.Game
{

    /// <summary>
    /// Carries one outgoing message plus options; Execute hands them to the game-server service.
    /// </summary>
    public class SendCGMessageCommand : GameBaseCommand
    {
        public class CommandParam
        {
            public object Message;
            /// <summary>
            /// Callback run on response; it stays null when no callback is wanted.
            /// </summary>
            public System.Action ResponseCallback = null;
            /// <summary>
            /// 是否忽略发送消息间隔,废弃
            /// </summary>
            public bool IgnoreMinSendMessageInterval = false;
            /// <summary>
            /// 是否忽略重连所有网络请求,特殊情况下如第一次注册所有消息前不需要忽略
            /// </summary>
            public bool IgnoreReconnect = false;
        }

        [Inject]
        public CommandParam Param { get; set; }

        public override void Execute()
        {
            Service.SendMessage(Param);
        }
    }
}
