namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Closes a UI and, when it is a FullScreen UI, reopens the last FullScreen UI it replaced,
    /// unless UIView.CanBackOpenTo refuses that one.
    /// </summary>
    public class BackOpenFormerUIsCommand : UIBaseCommand
    {
        [Inject]
        public UIDefine.Name UIName { get; set; }

        public override void Execute()
        {
            var uiLoadState = Model.GetActiveUILoadState(UIName);
            if (!CloseUI(UIName) || UIDefine.OpenType.FullScreen != uiLoadState.UIData.Type
                || 0 == Model.FullScreenUINames.Count)
            {
                return;
            }

            var formerName = Model.FullScreenUINames[Model.FullScreenUINames.Count - 1];
            Model.FullScreenUINames.RemoveAt(Model.FullScreenUINames.Count - 1);
            if (!UIView.CanBackOpenTo(formerName))
            {
                return;
            }

            SignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = formerName, IsBackOpen = true });
        }
    }
}
