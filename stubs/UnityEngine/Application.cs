// Stand-in for the Unity engine: Application, SceneManager, PlayerPrefs, Debug, Resources and the
// system language, kept on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        Spanish
    }

    public static class Application
    {
        /// <summary>
        /// The folder of the app's saved data: the PERSISTENT_DATA_PATH environment variable, or
        /// Cinquillo in the user's local application data.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Cinquillo");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Spanish when the system's locale (LC_ALL, LC_MESSAGES or LANG) is Spanish, else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string locale = new[] { "LC_ALL", "LC_MESSAGES", "LANG" }
                    .Select(Environment.GetEnvironmentVariable).FirstOrDefault(v => !string.IsNullOrEmpty(v)) ?? "";
                return locale.StartsWith("es") ? SystemLanguage.Spanish : SystemLanguage.English;
            }
        }

        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        /// <summary>Sends OnApplicationQuit, then the run ends.</summary>
        public static void Quit()
        {
            PlayerLoop.Quit();
        }
    }

    /// <summary>Integers kept on disk in PlayerPrefs.txt in the data folder, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key)
        {
            int value;
            return Read().TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FilePath(), prefs.Select(p => p.Key + "=" + p.Value));
        }

        private static Dictionary<string, int> Read()
        {
            string path = FilePath();
            if (!File.Exists(path))
                return new Dictionary<string, int>();
            return File.ReadAllLines(path).Select(l => l.Split('='))
                .ToDictionary(p => p[0], p => int.Parse(p[1]));
        }

        private static string FilePath()
        {
            return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        }
    }

    /// <summary>Writes to standard error, so the log stays off the player's screen.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>Assets under a Resources folder of the game, copied beside the program.</summary>
    public static class Resources
    {
        /// <summary>The asset at path (without its extension), or null when there is none.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            bool found = Directory.Exists(folder)
                && Directory.EnumerateFiles(folder, Path.GetFileName(path) + ".*").Any();
            return found ? new T { name = Path.GetFileName(path) } : null;
        }
    }

    public sealed class AudioClip : Object
    {
    }

    /// <summary>No sound device here: the clip set last is the one that plays.</summary>
    public sealed class AudioSource : Component
    {
        public AudioClip clip { get; set; }

        public void Play()
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame, what DontDestroyOnLoad did not keep goes and the scene's builder runs.</summary>
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.LoadScene(sceneName);
        }
    }
}
