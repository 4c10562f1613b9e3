// Stand-in for the Unity engine, which can't be had here: not Unity's code, only the members the game's scripts call.
// Engine.Frame is not Unity's API: it plays the engine's frame for the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    internal static List<Object> all = new List<Object>();

    public Object() { all.Add(this); }

    public static T[] FindObjectsOfType<T>() where T : Object { return all.OfType<T>().ToArray(); }

    public static T FindObjectOfType<T>() where T : Object { return all.OfType<T>().FirstOrDefault(); }

    /// <summary>
    /// Removes at once, unlike Unity, which destroys at the end of the frame.
    /// </summary>
    public static void Destroy(Object obj) { all.RemoveAll(o => o == obj || o is Component c && c.gameObject == obj); }

    public static void DestroyImmediate(Object obj) { Destroy(obj); }

    public static implicit operator bool(Object obj) { return all.Contains(obj); }
}

public class GameObject : Object
{
    public T AddComponent<T>() where T : Component, new() { return new T { gameObject = this }; }

    // Calls the method, private ones too, on each of this object's components.
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var c in FindObjectsOfType<Component>().Where(c => c.gameObject == this))
        {
            var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A missing method is skipped silently, where Unity logs an error by default.
            m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public T GetComponent<T>() where T : Component { return FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject == gameObject); }
}

public class Collider : Component { }

public class MonoBehaviour : Component
{
    internal Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();

    public void StartCoroutine(IEnumerator routine)
    {
        // Other yields resume next frame, unlike Unity, which also waits on nested coroutines.
        if (routine.MoveNext())
            routines[routine] = Time.timeSinceLevelLoad + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
        else
            routines.Remove(routine);
    }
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
    // Moves the clock on, resumes the coroutines that were due as the frame began, then loads the scene asked for in it.
    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds;
        Time.timeSinceLevelLoad += seconds;
        var due = Object.FindObjectsOfType<MonoBehaviour>().SelectMany(b => b.routines.Where(r => r.Value <= Time.timeSinceLevelLoad).Select(r => (b, r.Key))).ToArray();
        foreach (var (behaviour, routine) in due)
        {
            if (behaviour)
                behaviour.StartCoroutine(routine);
        }
        if (SceneManager.next != null)
        {
            Object.all.Clear();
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
    /// <summary>
    /// Memory only, unlike Unity, which keeps prefs between runs.
    /// </summary>
    static Dictionary<string, string> values = new Dictionary<string, string>();

    public static void SetString(string key, string value) { values[key] = value; }

    public static string GetString(string key) { return values.GetValueOrDefault(key, ""); }
}
