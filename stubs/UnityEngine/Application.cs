// Stand-in for the Unity engine (Application, Debug, Handheld): a plain stand-in that lets the project's code run;
// no rendering, physics or sound. The log goes to Console.Out, one line a message.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string version
        {
            get { return "1.0"; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        /// <summary>
        /// Env GAME_DATA_DIR if set (read on every access), else a folder under the system temp folder; created on
        /// access.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), "game-data");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.Out.WriteLine(string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Console.Out.WriteLine("[W] " + message);
        }

        public static void LogError(object message)
        {
            Console.Out.WriteLine("[E] " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Out.WriteLine("[E] " + exception);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }
}
