// Stand-in for the Unity engine: time, input, saved preferences, the application and scene calls,
// and the plain components (sound, animation, particles, physics) that the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    /// <summary>
    /// Only Escape exists here, unlike Unity's full key list, so Program's key command accepts no
    /// other key name.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.keys.Contains(key);
        }
    }

    // Kept in memory; where the environment variable PLAYERPREFS names a file, read from it at
    // first use and written back on each change, one key=value a line.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string file = Environment.GetEnvironmentVariable("PLAYERPREFS");

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (!string.IsNullOrEmpty(file) && File.Exists(file))
                    {
                        foreach (string[] pair in File.ReadAllLines(file).Select(l => l.Split('=', 2)).Where(p => p.Length == 2))
                        {
                            values[pair[0].Trim()] = int.Parse(pair[1]);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            if (!string.IsNullOrEmpty(file))
            {
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
            }
        }
    }

    public static class Application
    {
        /// <summary>
        /// Prints the address instead of opening it, as Unity would.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("url: " + url);
        }

        /// <summary>
        /// Unity closes the player; here it prints "quit" and sets Host.quit, which ends Program's
        /// loop.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("quit");
            Host.quit = true;
        }

        public static void LoadLevel(int index)
        {
            Host.sceneToLoad = index;
        }

        public static int loadedLevel
        {
            get { return Host.scene; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("vibrate");
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
        }
    }

    public class Animator : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        /// <summary>
        /// Unlike Unity, isPlaying stays true once set, since no particles ever finish here.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        // For the host, which hands a physics contact on.
        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>
        /// Returns nothing, where Unity returns an AsyncOperation; the scene is built at the end of
        /// the current Host.Frame.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            Host.sceneToLoad = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Host.scene };
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
