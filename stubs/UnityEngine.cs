// Stand-in for the Unity engine, which can't be had here: not Unity's code, only the members the game's scripts call.
// Engine.Frame is not Unity's API: it plays the engine's frame for the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal static List<Object> all = new List<Object>();

        public Object() { all.Add(this); }

        public static T[] FindObjectsOfType<T>() where T : Object { return all.OfType<T>().ToArray(); }

        public static T FindObjectOfType<T>() where T : Object { return all.OfType<T>().FirstOrDefault(); }

        public static void Destroy(Object obj) { all.RemoveAll(o => o == obj || o is Component c && c.gameObject == obj); }

        public static void DestroyImmediate(Object obj) { Destroy(obj); }

        public static implicit operator bool(Object obj) { return all.Contains(obj); }
    }

    public class GameObject : Object
    {
        public T AddComponent<T>() where T : Component, new() { return new T { gameObject = this }; }

        public T GetComponent<T>() where T : Component { return FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject == this); }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in FindObjectsOfType<Component>().Where(c => c.gameObject == this))
            {
                var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Collider : Component { }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) { Engine.Start(this, routine); }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeSinceLevelLoad, deltaTime;
    }

    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator body; public float wake; }

        static List<Routine> routines = new List<Routine>();

        internal static void Start(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
                routines.Remove(routine);
            else
                routine.wake = Time.timeSinceLevelLoad + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
        }

        // Moves the clock on, resumes the coroutines that are due, then loads the scene asked for in this frame.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.timeSinceLevelLoad += seconds;
            foreach (var routine in routines.ToArray())
            {
                if (!routine.owner)
                    routines.Remove(routine);
                else if (routine.wake <= Time.timeSinceLevelLoad)
                    Step(routine);
            }
            if (SceneManager.next != null)
            {
                Object.all.Clear();
                routines.Clear();
                Time.timeSinceLevelLoad = 0;
                SceneManager.active.name = SceneManager.next;
                SceneManager.next = null;
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red = new Color(1, 0, 0, 1);
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    // Draws each element as a line of text: its style, then its text.
    public static class GUI
    {
        public static GUISkin skin;
        public static Color color = new Color(1, 1, 1, 1);

        public static void Box(Rect position, string text, string style = "box") { Console.WriteLine(style + ": " + text); }

        public static void Label(Rect position, string text) { Box(position, text, "label"); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();

        public static void SetString(string key, string value) { values[key] = value; }

        public static string GetString(string key) { return values.GetValueOrDefault(key, ""); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static Scene active;
        internal static string next;

        public static Scene GetActiveScene() { return active; }

        // As in the engine, the scene is loaded at the end of the frame.
        public static void LoadScene(string sceneName) { next = sceneName; }
    }
}

namespace UnityEngine.Networking
{
    public class SyncVarAttribute : Attribute { }

    // This machine is host and server at once, so a command runs in place.
    public class CommandAttribute : Attribute { }

    public class NetworkBehaviour : MonoBehaviour { }

    public class NetworkManager : MonoBehaviour
    {
        public static bool isNetworkActive = true;

        public static void Shutdown() { isNetworkActive = false; }

        public void ServerChangeScene(string newSceneName) { SceneManager.LoadScene(newSceneName); }
    }

    public class NetworkLobbyManager : NetworkManager
    {
        public string lobbyScene, playScene;
    }
}
