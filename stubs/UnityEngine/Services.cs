// Stand-in for the Unity engine: input, time, screen, application, logging, random numbers and
// resources as the scripts read them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The input of the current frame, as Engine.RunFrame sets it.
    /// </summary>
    public static class Input
    {
        internal static HashSet<KeyCode> Down = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> Held = new HashSet<KeyCode>();
        internal static bool LeftButtonDown;

        public static Vector2 mouseScrollDelta { get; internal set; }

        public static bool GetKey(KeyCode key) => Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && LeftButtonDown;
    }

    /// <summary>
    /// The length of the current frame.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// The screen's mode.
    /// </summary>
    public static class Screen
    {
        public static bool fullScreen { get; set; }
    }

    /// <summary>
    /// Where the game's files are, and quitting.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// The build output, which holds StreamingAssets and Resources.
        /// </summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        /// <summary>
        /// A folder for the player's files, made when it is first asked for.
        /// </summary>
        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(dataPath, "PersistentData")).FullName;

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    /// <summary>
    /// Writes diagnostics to the console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
    }

    /// <summary>
    /// Random numbers.
    /// </summary>
    public static class Random
    {
        /// <summary>
        /// An int from min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    /// <summary>
    /// Loads prefabs from the Resources folder of the build output. A prefab file names its
    /// component's class on the first line, then one "field value" a line.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(Application.dataPath, "Resources", path + ".prefab");
            if (!File.Exists(file))
                return null;
            var lines = File.ReadAllLines(file);
            var prefab = new GameObject(Path.GetFileName(path), false);
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(lines[0])).First(t => t != null);
            var component = prefab.AddComponent(type);
            foreach (var pair in lines.Skip(1).Select(line => line.Split(' ')))
            {
                var field = type.GetField(pair[0]);
                field.SetValue(component, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
            }
            return prefab as T;
        }
    }
}
