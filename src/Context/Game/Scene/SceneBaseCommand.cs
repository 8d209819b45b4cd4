/*
 * Base for scene-context commands; it injects the SceneModel and SceneSignalManager that concrete
 * scene commands use.
 */
using System;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using Com.Bribevex.Message;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.bribevex.Context.Game.Scene
{
    public abstract class SceneBaseCommand : CommandBase
    {
        [Inject]
        public SceneModel Model { get; set; }

        [Inject]
        public SceneSignalManager SignalManager { get; set; }
    }
}
