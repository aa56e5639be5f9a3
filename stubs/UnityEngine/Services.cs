// Stand-in for Unity's services (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): time,
// saved preferences, scenes, the console, and plain stand-ins for the device and the screen,
// which keep their state and print one line of what they did.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        internal static double now;
        internal static int frame;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        /// <summary>
        /// Does nothing, so values live only in memory for the run; Unity writes them to storage.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() => values.Clear();
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>Prints to the console; a line repeated at once is counted, as Unity's Collapse shows it.</summary>
    public static class Debug
    {
        static string last;
        static int repeats;

        public static void Log(object message)
        {
            string line = message?.ToString();
            if (line == last) { repeats++; return; }
            if (repeats > 0) Console.WriteLine($"  (the line above {repeats} more times)");
            Console.WriteLine(line);
            last = line;
            repeats = 0;
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum RuntimePlatform { LinuxEditor, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>Set by the host.</summary>
        public static RuntimePlatform platform;
        public static bool quit;
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        public static void Quit() { quit = true; Debug.Log("Application.Quit"); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>Set by the host for one frame.</summary>
        public static KeyCode? keyUp;
        public static bool GetKeyUp(KeyCode key) => keyUp == key;
    }

    public static class Handheld
    {
        public static int vibrations;
        public static void Vibrate() { vibrations++; Debug.Log("Handheld.Vibrate"); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public int oneShots;
        public void PlayOneShot(AudioClip clip) { oneShots++; Debug.Log($"{name}: AudioSource.PlayOneShot({clip?.name})"); }
    }

    public class Animation : Behaviour
    {
        public string playing;
        public void Play(string animation)
        {
            if (playing == animation) return;
            playing = animation;
            Debug.Log($"{name}: Animation.Play({animation})");
        }
        public void Stop() => Stop(playing);

        public void Stop(string animation)
        {
            if (playing == null || playing != animation) return;
            playing = null;
            Debug.Log($"{name}: Animation.Stop({animation})");
        }
    }

    public class Renderer : Component
    {
        bool shown = true;

        public bool enabled
        {
            get => shown;
            set { shown = value; Debug.Log($"{name}: Renderer.enabled = {value}"); }
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Looks only at active objects tagged "MainCamera" and returns the first enabled camera
        /// found among them.
        /// </summary>
        public static Camera main => GameObject.all.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    /// <summary>Walks its object straight to the destination at its speed; no navigation mesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            Debug.Log($"{name}: NavMeshAgent.SetDestination{target}");
            return true;
        }

        void Update()
        {
            if (destination == null) return;
            Vector3 way = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = way.magnitude <= step ? destination.Value : transform.position + way * (step / way.magnitude);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>Scenes are not written: loading one drops the current objects at the end of the
    /// frame (at once outside a frame), and the host builds the new scene's objects.</summary>
    public static class SceneManager
    {
        static string active = "", pending;

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
            if (!Engine.stepping) Apply();
        }

        internal static void Apply()
        {
            if (pending == null) return;
            GameObject.all.Clear();
            active = pending;
            pending = null;
            Debug.Log("Scene loaded: " + active);
        }
    }
}
