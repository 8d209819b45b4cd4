/*
 * Base for game-context commands; each gets the injected GameModel and IGSService.
 */
using com.bribevex.Context;

namespace com.bribevex.Context.Game
{

    public abstract class GameBaseCommand : CommandBase
    {
        [Inject]
        public GameModel Model { get; set; }

        [Inject]
        public IGSService Service { get; set; }
    }
}
