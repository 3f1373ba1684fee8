// Stand-in for UnityEngine.Application and Debug: the data paths, Quit and OpenURL (reported, not
// carried out), and the log written to standard output and raised on logMessageReceived.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        /// <summary>The setting that points the saves at a folder; by default a folder in the user's home.</summary>
        public const string PersistentDataPathVariable = "GAME_PERSISTENT_DATA_PATH";

        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable(PersistentDataPathVariable) is string path && path != ""
                ? path
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".desk-and-courtroom");

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static event Action quitting;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitting?.Invoke();
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        internal static void Log(string message, string stackTrace, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? message : $"{type}: {message}");
            logMessageReceived?.Invoke(message, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message?.ToString() ?? "Null", "", LogType.Log);
        public static void LogWarning(object message) => Application.Log(message?.ToString() ?? "Null", "", LogType.Warning);
        public static void LogError(object message) => Application.Log(message?.ToString() ?? "Null", "", LogType.Error);
        public static void LogException(Exception exception) =>
            Application.Log(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace, exception.StackTrace, LogType.Exception);

        /// <summary>Nothing is drawn.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
