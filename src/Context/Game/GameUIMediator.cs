/*
 * Base classes for game UI: mediators get the injected GameModel and views get the injected
 * GameSignalManager.
 */
using com.bribevex.SDK.UI;
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game
{
    public abstract class GameBaseUIMediator : UIMediator
	{
		[Inject]
        public GameModel Model { get; set; }
	}

    public abstract class GameBaseUIView : UIView
	{
		[Inject]
        public GameSignalManager SignalManager { get; set; }
	}


}
