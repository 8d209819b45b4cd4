/*
 * Empty singleton model that is injected into game commands and mediators.
 */
using com.bribevex.Common;

namespace com.bribevex.Context.Game
{
    public class GameModel : Singleton<GameModel>
    {
    }
}
