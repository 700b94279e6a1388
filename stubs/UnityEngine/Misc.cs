// Stands in for Unity's engine (not Unity): time, input, preferences, camera, clipboard,
// animator, 2D physics and scene loading, only the members the game calls and player/ needs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode { D }

    public static class Input
    {
        /// <summary>Set by player/ (screen pixels).</summary>
        public static Vector3 mousePosition;
        /// <summary>Keys down in this frame; set by player/, cleared at the end of the frame.</summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    /// <summary>Kept in the file that PLAYERPREFS_FILE names (default playerprefs.json in the working folder).</summary>
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
        }
        private static Store store;
        private static string path;
        private static Store Data
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
                if (store == null || p != path) store = File.Exists(path = p) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(p)) : new Store();
                return store;
            }
        }
        internal static void Unload() => store = null;
        private static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(Data));

        public static string GetString(string key) => Data.Strings.TryGetValue(key, out var v) ? v : "";
        public static int GetInt(string key) => Data.Ints.TryGetValue(key, out var v) ? v : 0;
        public static void SetString(string key, string value) { Data.Strings[key] = value; Save(); }
        public static void SetInt(string key, int value) { Data.Ints[key] = value; Save(); }
        public static void DeleteKey(string key) { Data.Strings.Remove(key); Data.Ints.Remove(key); Save(); }
        public static void DeleteAll() { Data.Strings.Clear(); Data.Ints.Clear(); Save(); }
    }

    public static class Application
    {
        /// <summary>Set by Quit; player/ ends when it is.</summary>
        public static bool quitting;
        public static void Quit() => quitting = true;
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer = "";
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>An orthographic camera: orthographicSize world units from the centre to the top of the screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1000, pixelHeight = 1000;
        public static Camera main => Engine.Components<Camera>().Find(c => c.gameObject.tag == "MainCamera");
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = 2 * orthographicSize / pixelHeight;
            var c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * k, c.y + (p.y - pixelHeight / 2f) * k, c.z + p.z);
        }
    }

    /// <summary>A clip of an animator's controller, as player/ gives it.</summary>
    public class AnimationClip
    {
        /// <summary>The state that Play starts, or the bool and the value it turns to that start the clip.</summary>
        public string name, parameter;
        public bool value;
        /// <summary>The event method sent to the behaviours on the animator's object; an object the clip shows.</summary>
        public string clipEvent;
        public GameObject activates;
    }

    /// <summary>A clip plays on a later frame than the call that starts it, never inside it.</summary>
    public class Animator : Behaviour
    {
        public readonly List<AnimationClip> clips = new List<AnimationClip>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (was != value) Play(c => c.parameter == name && c.value == value);
        }
        public void Play(string stateName) => Play(c => c.name == stateName);
        private void Play(Predicate<AnimationClip> which)
        {
            foreach (var c in clips.FindAll(which)) Engine.animationEvents.Add((this, c, Engine.FrameCount + 1));
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>A box of its size around its object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>A 1x1 box on each tile of the Tilemap on its object.</summary>
    public class TilemapCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>Only the zero direction is called: hits a collider whose box holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D { collider = Engine.Raycast(origin) };
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Done at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
