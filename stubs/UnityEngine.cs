// stand-in for unity and unity ads, which can't be had here: only what is called
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // unity's frame loop: each call runs one frame
    public static class Loop
    {
        public static List<GameObject> objects = new();
        public static List<IEnumerator> routines = new();

        public static void Frame(params Touch[] touches)
        {
            // Time moves a fixed 0.1 s per frame here, whereas Unity's Time.time follows real
            // elapsed time.
            Time.time += 0.1f;
            Input.touches = touches;
            IEnumerator[] running = routines.ToArray();
            objects.ForEach(o => o.SendMessage("Update"));
            routines.RemoveAll(r => running.Contains(r) && !r.MoveNext());
        }
    }

    public class Component { public GameObject gameObject; }

    public class MonoBehaviour : Component
    {
        // runs up to the first yield, then on in each later frame
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Loop.routines.Add(routine);
        }
    }

    public class GameObject
    {
        public string name;
        public Transform transform = new();
        List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Loop.objects.Add(this);
        }

        string path => (transform.parent == null ? "" : transform.parent.gameObject.path + "/") + name;

        /// <summary>
        /// Only a full path from the root matches in this stub. Unity's Find also finds a plain
        /// name anywhere in the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Loop.objects.Find(o => o.path == name);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // calls a private method on each component
        public void SendMessage(string method)
        {
            // Only non-public instance methods are found here, and a missing receiver is skipped
            // silently. Unity also calls public methods and by default logs an error when nothing
            // receives the message.
            foreach (Component c in components)
                c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(c, null);
        }
    }

    public class Transform { public Vector3 position; public Quaternion rotation; public Transform parent; public GameObject gameObject; }

    public class AnimationClip { }

    // the placeholder clips play for 0.3 s
    public class Animation : Component
    {
        List<string> clips = new();
        float end;

        public bool isPlaying => Time.time < end;
        public void AddClip(AnimationClip clip, string name) => clips.Add(name);

        public void Play(string name)
        {
            if (clips.Contains(name))
            {
                end = Time.time + 0.3f;
                Debug.Log(gameObject.name + " plays " + name);
            }
        }
    }

    public class TextAsset { public string text; }

    public class TextMesh : Component { public string text; }

    // files of src/Resources, copied beside the program
    public static class Resources
    {
        public static object Load(string name) => Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), name + ".*")
            .Select(f => f.EndsWith(".anim") ? new AnimationClip() : (object)new TextAsset { text = File.ReadAllText(f) }).FirstOrDefault();

        public static T Load<T>(string name) where T : class => Load(name) as T;
    }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => new(0, 0);
        public static Vector2 right => new(1, 0);
        public static Vector2 up => new(0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Quaternion(float x, float y, float z, float w);

    /// <summary>
    /// Unity's TouchPhase also has Moved and Stationary, which this stub lacks.
    /// </summary>
    public enum TouchPhase { Began, Ended, Canceled }

    public struct Touch { public TouchPhase phase; public Vector2 position; }

    public static class Input
    {
        public static Touch[] touches = { };
        public static int touchCount => touches.Length;
    }

    public static class Time { public static float time; }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Sign(float f) => f >= 0 ? 1 : -1;
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
}

namespace UnityEngine.Advertisements
{
    // no ad network here: it only logs
    public static class Advertisement
    {
        public static void Show() => Debug.Log("Advertisement.Show");
    }
}
