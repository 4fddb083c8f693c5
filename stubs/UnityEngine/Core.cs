// Stand-in for Unity's Time, Debug, Application and LayerMask.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        internal static double s_Time;

        public static float time { get { return (float)s_Time; } }

        public static float timeScale { get; set; } = 1f;
    }

    public class Logger
    {
        public bool logEnabled { get; set; } = true;
    }

    public static class Debug
    {
        public static Logger unityLogger { get; } = new Logger();

        private static void Write(string prefix, object message)
        {
            if (unityLogger.logEnabled)
            {
                Console.Out.WriteLine(prefix + message);
            }
        }

        public static void Log(object message) { Write(string.Empty, message); }

        public static void LogWarning(object message) { Write("Warning: ", message); }

        public static void LogError(object message) { Write("Error: ", message); }
    }

    public static class Application
    {
        /// <summary>
        /// Where the game keeps what it saves; the host may point it elsewhere.
        /// </summary>
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "WoS");

        public static void Quit()
        {
            Debug.Log("Application.Quit");
        }
    }

    public static class LayerMask
    {
        private static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
        };

        /// <summary>
        /// Names a user layer, as the project's settings do.
        /// </summary>
        public static void Define(int layer, string layerName)
        {
            s_Layers[layerName] = layer;
        }

        public static int NameToLayer(string layerName)
        {
            return s_Layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }
}
