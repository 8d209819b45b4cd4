/*
 * Sends each message to the engine's console at its level and appends it, stamped with local time
 * and level, to a single file in LogDirectory, whose files HttpManager.UploadLogFiles posts. All
 * static log calls share one lock, so writes from several threads don't interleave within the
 * file. The instance, reached through Singleton, holds timing stopwatches: one unnamed watch, plus
 * one per StopWatchType that is created on first use. It also keeps the atlas names seen per UI.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using com.bribevex.Context.UI;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace com.bribevex.Common
{
    /// <summary>
    /// Logs through the engine's Debug and appends every line to a log file under
    /// Application.persistentDataPath; also keeps stopwatches for timing.
    /// </summary>
    public class LogManager : Singleton<LogManager>
    {
        /// <summary>
        /// Analytics ("DaDian") checkpoints.
        /// </summary>
        public enum DaDianDefine
        {
            InitAfterHotUpdate_1 = 1,
        }

        public enum StopWatchType
        {
            UI,
            Monitoring,
        }

        /// <summary>
        /// Static because the log methods are static; it covers the directory creation and the
        /// append as one step.
        /// </summary>
        private static readonly object s_fileLock = new object();
        private readonly Stopwatch _watch = new Stopwatch();
        private readonly Dictionary<StopWatchType, Stopwatch> _watches = new Dictionary<StopWatchType, Stopwatch>();
        /// <summary>
        /// Maps a UI name to the distinct texture names found in its images; this class only adds
        /// entries.
        /// </summary>
        private readonly Dictionary<UIDefine.Name, HashSet<string>> _atlasObjList = new Dictionary<UIDefine.Name, HashSet<string>>();

        /// <summary>
        /// Recomputed on each read from Application.persistentDataPath; the upload posts every file
        /// in this folder.
        /// </summary>
        public static string LogDirectory => Path.Combine(Application.persistentDataPath, "Logs");

        public static string LogFilePath => Path.Combine(LogDirectory, "game.log");

        public static void Log(string message)
        {
            Debug.Log(message);
            WriteFile("Log", message);
        }

        public static void LogInfo(string message)
        {
            Debug.Log(message);
            WriteFile("Info", message);
        }

        public static void LogWarning(string message)
        {
            Debug.LogWarning(message);
            WriteFile("Warning", message);
        }

        /// <summary>
        /// The parts are joined without separators, e.g. LogError("id ", 3) logs "id 3".
        /// </summary>
        public static void LogError(params object[] messages)
        {
            // Null parts add nothing, because string.Concat treats null as empty.
            string message = string.Concat(messages);
            Debug.LogError(message);
            WriteFile("Error", message);
        }

        public static void LogException(Exception ex)
        {
            Debug.LogException(ex);
            WriteFile("Exception", ex.ToString());
        }

        public static void LogDataInfo(DaDianDefine define)
        {
            LogInfo("DaDian " + define);
        }

        public void StartWatch()
        {
            _watch.Restart();
        }

        public void StartWatch(StopWatchType type)
        {
            GetWatch(type).Restart();
        }

        public void ResetWatch(StopWatchType type)
        {
            GetWatch(type).Reset();
        }

        /// <summary>
        /// Logs the milliseconds since StartWatch; the watch keeps running.
        /// </summary>
        public void PrintWatch(string tag)
        {
            // Uses the unnamed watch, which reads 0ms if StartWatch was never called.
            LogInfo(tag + " " + _watch.ElapsedMilliseconds + "ms");
        }

        public void PrintWatch(StopWatchType type, string tag)
        {
            LogInfo(type + " " + tag + " " + GetWatch(type).ElapsedMilliseconds + "ms");
        }

        /// <summary>
        /// Records the atlases (sprite textures) that a new UI instance uses.
        /// </summary>
        public void AddAtlasObjList(GameObject go, UIDefine.Name uiName)
        {
            if (go == null)
                return;
            // Creates the set the first time a UI name is seen; the set keeps each texture name
            // once, however many images share it.
            if (!_atlasObjList.TryGetValue(uiName, out var atlases))
                _atlasObjList[uiName] = atlases = new HashSet<string>();
            // The true argument also includes images on inactive children.
            foreach (var image in go.GetComponentsInChildren<Image>(true))
            {
                if (image.sprite != null && image.sprite.texture != null)
                    atlases.Add(image.sprite.texture.name);
            }
        }

        private Stopwatch GetWatch(StopWatchType type)
        {
            // A new watch starts stopped, so PrintWatch for a type that was never started logs
            // 0ms.
            if (!_watches.TryGetValue(type, out var watch))
                _watches[type] = watch = new Stopwatch();
            return watch;
        }

        private static void WriteFile(string level, string message)
        {
            // Timestamp is local time to the millisecond, followed by the level in brackets, e.g.
            // "[Warning] text".
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message + Environment.NewLine;
            lock (s_fileLock)
            {
                try
                {
                    // Called on every write so logging carries on if the folder is deleted; it
                    // does nothing when the folder already exists.
                    Directory.CreateDirectory(LogDirectory);
                    File.AppendAllText(LogFilePath, line);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    // A log line that can't be written must not break the caller.
                }
            }
        }
    }
}
