using System;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context.Game;
using com.bribevex.Context.UI;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The Unity player's part: loads the scene's root objects, adds GameRoot, runs the frame loop.
/// Usage: dotnet run --project example [frames] [--no-uiroot] [--platform Android] [--identifier com.kx.ball2048] [--data DIR]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int frames = 300;
        bool withUIRoot = true;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--no-uiroot": withUIRoot = false; break;
                case "--platform": EngineHost.Platform = Enum.Parse<RuntimePlatform>(args[++i]); break;
                case "--identifier": EngineHost.Identifier = args[++i]; break;
                case "--data": EngineHost.PersistentDataPath = args[++i]; break;
                default: frames = int.Parse(args[i]); break;
            }
        }

        // The scene's root objects: the UI root tagged UIRoot, then the GameRoot.
        if (withUIRoot)
        {
            Object.Instantiate(Resources.Load<GameObject>("UI/UIRoot")).name = "UIRoot";
        }
        new GameObject("GameRoot").AddComponent<GameRoot>();

        for (int i = 0; i < frames && !EngineHost.HasQuit; i++)
        {
            EngineHost.RunFrame();
        }

        var active = Singleton<UIModel>.Instance.ActiveUIViews.Select(state => state.UIName.ToString());
        Console.WriteLine("Active UIs: " + string.Join(", ", active));
        if (!EngineHost.HasQuit)
        {
            EngineHost.SendApplicationQuit();
        }
        return 0;
    }
}
