using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Opens a UI: an active one is shown again with the new parameters, otherwise it is created
    /// (from the cache or its prefab), added to the active list and shown.
    /// </summary>
    public class OpenUICommand : UIBaseCommand
    {
        public class CommandParam
        {
            public UIDefine.Name UIName;

            public object[] ShowParams;

            /// <summary>
            /// True when the UI is reopened by going back (BackOpenFormerUIsCommand).
            /// </summary>
            public bool IsBackOpen;

            public CommandParam()
            {
            }

            public CommandParam(UIDefine.Name uiName, params object[] showParams)
            {
                UIName = uiName;
                ShowParams = showParams;
            }
        }

        [Inject]
        public CommandParam Param { get; set; }

        public override void Execute()
        {
            var uiLoadState = Model.GetActiveUILoadState(Param.UIName);
            if (null != uiLoadState)
            {
                uiLoadState.UIView.Show(true, Param.ShowParams, Param.IsBackOpen);
                return;
            }

            Model.OpenUIStartTime = ManagerMediator.SystemTimeManager.ServerTime;
            ContextEntranceUtils.StaticStartCoroutine(Model.CreateUIView(Param.UIName, Open));
        }

        private void Open(UILoadState uiLoadState)
        {
            // A FullScreen UI replaces the FullScreen UI under it, which is remembered for going back.
            if (UIDefine.OpenType.FullScreen == uiLoadState.UIData.Type)
            {
                var former = Model.ActiveUIViews.FindLast(state => UIDefine.OpenType.FullScreen == state.UIData.Type);
                if (null != former && CloseUI(former.UIName))
                {
                    Model.FullScreenUINames.Add(former.UIName);
                }
            }

            Model.ActiveUIViews.Add(uiLoadState);
            uiLoadState.UIView.Show(true, Param.ShowParams, Param.IsBackOpen);
        }
    }
}
