using System;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Opens the message box that the param names, with the param as its show parameter.
    /// </summary>
    public class OpenMessageBoxCommand : UIBaseCommand
    {
        /// <summary>
        /// Texts and callbacks of a message box; each box reads the members it shows.
        /// </summary>
        public class CommandParam
        {
            public UIDefine.Name UIName;
            public string TitleString;
            public string ContentString1;
            public string WarningContentString;
            public string ConfirmString;
            public string CancelString;
            public Action ConfirmAction;
            public Action CancelAction;
        }

        [Inject]
        public CommandParam Param { get; set; }

        public override void Execute()
        {
            SignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam(Param.UIName, Param));
        }
    }
}
