/*
 * Calls Show on the injected UI 3D actor controller, such as the scene tank.
 */
using com.bribevex.SDK;

namespace com.bribevex.Context.UI
{
    public class ShowUI3DActorCommand : UIBaseCommand
    {
        [Inject]
        public IUI3DActorController ActorController { get; set; }

        public override void Execute()
        {
            ActorController.Show();
        }
    }
}
