/*
 * Calls Hide on whichever IUI3DActorController the context binds for injection.
 */
using com.bribevex.SDK;

namespace com.bribevex.Context.UI
{
    public class HideUI3DActorCommand : UIBaseCommand
    {
        [Inject]
        public IUI3DActorController ActorController { get; set; }

        public override void Execute()
        {
            ActorController.Hide();
        }
    }
}
