/*
 * Init, OnLoadData and Tick all do nothing, so ContextUtils can keep and tick this model without
 * changing any state.
 */
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// Model of the player context.
    /// </summary>
    public class PlayerModel : Singleton<PlayerModel>, IContextModel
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
