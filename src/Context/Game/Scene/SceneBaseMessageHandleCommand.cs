/*
 * Scene command base that receives the incoming message as injected MessageContent.
 */
namespace com.bribevex.Context.Game.Scene
{
    public abstract class SceneBaseMessageHandleCommand : SceneBaseCommand, IMessageHandleCommand
	{
        [Inject]
        public object MessageContent { get; set; }

   	}
}
