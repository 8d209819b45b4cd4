using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Prompts a change of combat power from the old to the new value.
    /// </summary>
    public class ZhanLiChangePromptCommand : UIBaseCommand
    {
        private const int PromptLanguageId = 10003;

        public class CommandParam
        {
            public long OldZhanLi;
            public long NewZhanLi;
        }

        [Inject]
        public CommandParam Param { get; set; }

        public override void Execute()
        {
            SignalManager.ShowPromptSignal.Dispatch(
                string.Format(LanguageManager.ToContent(PromptLanguageId), Param.OldZhanLi, Param.NewZhanLi));
        }
    }
}
