// Stand-in for the Unity engine (UnityEngine), which can't run here: only the members that src/
// calls, each doing what the engine does for that call, with PlayerPrefs kept in memory and a Java
// class reached as the C# class of the same full name in this folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class GameObject
    {
        private static readonly List<GameObject> all = new List<GameObject>();
        private readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public string name;

        public GameObject()
        {
            all.Add(this);
        }

        public static GameObject Find(string name)
        {
            return all.Find(o => o.name == name);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Call(component, "Awake");
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour component in components)
            {
                Call(component, methodName, value);
            }
        }

        private static void Call(MonoBehaviour component, string methodName, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(component, args);
            }
        }
    }

    public class MonoBehaviour
    {
        public GameObject gameObject { get; internal set; }

        // No scene is ever unloaded here, so every object already outlives scene loads.
        public static void DontDestroyOnLoad(GameObject target)
        {
        }

        // Runs the routine up to each yield at once, then resumes it when its WaitForSeconds is over,
        // without holding up the caller.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Task.Delay(TimeSpan.FromSeconds(wait == null ? 0 : wait.seconds))
                    .ContinueWith(t => StartCoroutine(routine));
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue)
        {
            return prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            return prefs.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        // The touches of the current frame; the host (the example or a test) puts them in place.
        public static Touch[] touches = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = Type.GetType(className, true);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)type.GetField(fieldName).GetValue(null);
        }

        private object Invoke(string methodName, object[] args)
        {
            Type[] types = Array.ConvertAll(args, a => a.GetType());
            return type.GetMethod(methodName, types).Invoke(null, args);
        }
    }
}
