/*
 * Turns an experience gain into a prompt. The localized text of id 10002 is used as a format
 * string, and AddExp fills its {0} slot.
 */
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Prompts the experience gained.
    /// </summary>
    public class AddExpPromptCommand : UIBaseCommand
    {
        private const int PromptLanguageId = 10002;

        public class CommandParam
        {
            public long AddExp;
        }

        [Inject]
        public CommandParam Param { get; set; }

        public override void Execute()
        {
            SignalManager.ShowPromptSignal.Dispatch(
                string.Format(LanguageManager.ToContent(PromptLanguageId), Param.AddExp));
        }
    }
}
