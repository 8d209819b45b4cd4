using com.bribevex.Common;

namespace com.bribevex.Context.Game.Scene
{
    /// <summary>
    /// Model of the scene context, injected into its commands.
    /// </summary>
    public class SceneModel : Singleton<SceneModel>, IContextModel
    {
        public void Init()
        {
        }

        public void OnLoadData()
        {
        }

        public void Tick(float deltaTimeInSeconds)
        {
        }
    }
}
