// Stands in for Unity's engine (not Unity): the runtime player/ drives. A frame is 0.02 s:
// FixedUpdate, physics, Update, coroutines and invokes, animation events due, deferred destroys,
// then a scene load that was asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The root objects of the loaded scene; prefabs and tiles are in no scene.</summary>
        public static readonly List<GameObject> Scene = new List<GameObject>();
        /// <summary>Builders of the scenes by the names the game loads; set by player/.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string SceneName { get; private set; }
        public static int FrameCount { get; private set; }

        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Animator animator, AnimationClip clip, int due)> animationEvents = new List<(Animator, AnimationClip, int)>();
        internal static string pendingScene;
        private static readonly List<Routine> routines = new List<Routine>();
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        private static bool loading;

        internal sealed class Routine { public MonoBehaviour owner; public IEnumerator body; public int due; }
        internal sealed class Invocation
        {
            public readonly MonoBehaviour owner; public readonly string method; public int due; public readonly int every;
            public Invocation(MonoBehaviour owner, string method, int delay, int every)
            { this.owner = owner; this.method = method; due = FrameCount + delay; this.every = every; }
        }

        internal static int Frames(float seconds) => (int)Math.Round(seconds / Time.deltaTime);

        /// <summary>Ends the running game: every object destroyed, stored preferences read again.</summary>
        public static void Reset()
        {
            Unload();
            pendingScene = null; SceneName = null; FrameCount = 0;
            Input.keysDown.Clear(); Application.quitting = false; GUIUtility.systemCopyBuffer = "";
            PlayerPrefs.Unload();
        }

        /// <summary>Destroys the scene's objects, builds the named one, then all Awakes and all Starts.</summary>
        public static void Load(string name)
        {
            pendingScene = null;
            if (!Scenes.TryGetValue(name, out var build))
            {
                Console.Error.WriteLine($"场景 {name}: this player does not build it yet");
                return;
            }
            Unload();
            loading = true;
            try { build(); } finally { loading = false; }
            SceneName = name;
            foreach (var root in Scene.ToArray()) Awaken(root);
            StartPending();
        }

        private static void Unload()
        {
            foreach (var root in Scene.ToArray()) DestroyNow(root);
            Scene.Clear(); routines.Clear(); invokes.Clear(); animationEvents.Clear(); contacts.Clear(); destroyQueue.Clear();
        }

        /// <summary>
        /// Every frame runs exactly one FixedUpdate, always before Update. Unity runs FixedUpdate
        /// on its own timestep and may run it zero or several times in a frame.
        /// </summary>
        public static void Frame()
        {
            DestroyQueued();
            StartPending();
            var before = Components<BoxCollider2D>().Where(c => !c.isTrigger).ToDictionary(c => c.transform, c => c.transform.position);
            foreach (var b in Behaviours()) if (b.started) Send(b, "FixedUpdate");
            Physics(before);
            StartPending();
            foreach (var b in Behaviours()) if (b.started) Send(b, "Update");
            foreach (var r in routines.ToArray())
                if (!r.owner || r.due <= FrameCount && !Step(r)) routines.Remove(r);
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.due > FrameCount) continue;
                if (!i.owner) { invokes.Remove(i); continue; }
                i.due += i.every;
                Send(i.owner, i.method);
            }
            foreach (var e in animationEvents.Where(e => e.due <= FrameCount).ToArray())
            {
                animationEvents.Remove(e);
                if (!e.animator) continue;
                e.clip.activates?.SetActive(true);
                if (e.clip.clipEvent != null) Message(e.animator.gameObject, e.clip.clipEvent);
            }
            DestroyQueued();
            Input.keysDown.Clear();
            FrameCount++;
            if (pendingScene != null) Load(pendingScene);
        }

        /// <summary>The active behaviours of the scene, in hierarchy order.</summary>
        public static List<MonoBehaviour> Behaviours() => Components<MonoBehaviour>();

        public static List<T> Components<T>()
        {
            var found = new List<T>();
            void Walk(GameObject g)
            {
                if (!g.activeSelf || !g) return;
                foreach (var c in g.components) if (c is T t) found.Add(t);
                foreach (var child in g.transform.children.ToArray()) Walk(child.gameObject);
            }
            foreach (var root in Scene.ToArray()) Walk(root);
            return found;
        }

        /// <summary>Calls a message method of a behaviour, public or not; an exception is logged, as Unity does.</summary>
        public static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Log(e.InnerException); }
        }

        public static void Log(Exception e) => Console.Error.WriteLine(e);

        internal static void Message(GameObject g, string method, params object[] args)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) Send(b, method, args);
        }

        private static bool InScene(GameObject g)
        {
            while (g.transform.parent is not null) g = g.transform.parent.gameObject;
            return Scene.Contains(g);
        }

        internal static void Awaken(GameObject g)
        {
            if (loading || !g.activeInHierarchy || !InScene(g)) return;
            void Walk(GameObject o)
            {
                foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
                    if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                foreach (var child in o.transform.children.ToArray())
                    if (child.gameObject.activeSelf) Walk(child.gameObject);
            }
            Walk(g);
        }

        private static void StartPending()
        {
            foreach (var b in Behaviours())
                if (b.awoken && !b.started) { b.started = true; Send(b, "Start"); }
        }

        /// <summary>
        /// At the end of the frame; also at the start of one, for what player/'s input (which Unity
        /// handles in the frame before) destroyed.
        /// </summary>
        private static void DestroyQueued()
        {
            foreach (var g in destroyQueue.ToArray()) DestroyNow(g);
            destroyQueue.Clear();
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent to the destroyed behaviours, unlike Unity, which calls
        /// OnDestroy on those that had been awoken.
        /// </summary>
        private static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            g.destroyed = true;
            foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
            g.transform.SetParent(null);
            Scene.Remove(g);
        }

        /// <summary>Copies the object with its children and components; the copy gets Awake if active in the scene.</summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject Copy(GameObject o)
            {
                var g = new GameObject(o.name, o.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = o.tag };
                g.transform.position = o.transform.position;
                g.transform.localScale = o.transform.localScale;
                if (o.transform is RectTransform r) ((RectTransform)g.transform).sizeDelta = r.sizeDelta;
                foreach (var c in o.components) if (c is not Transform) g.components.Add(c.CopyTo(g));
                foreach (var child in o.transform.children) Copy(child.gameObject).transform.SetParent(g.transform);
                if (!o.activeSelf) g.SetActive(false);
                return g;
            }
            var copy = Copy(original);
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent);
            Awaken(copy);
            return copy;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        internal static void StopRoutines(MonoBehaviour owner) => routines.RemoveAll(r => ReferenceEquals(r.owner, owner));

        /// <summary>Runs a coroutine to its next yield; WaitForSeconds(t) resumes after t seconds, at least the next frame.</summary>
        private static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e) { Log(e); return false; }
            r.due = FrameCount + Math.Max(1, r.body.Current is WaitForSeconds w ? Frames(w.seconds) : 1);
            return true;
        }

        private struct Box { public float x, y, w, h; }

        private static IEnumerable<Box> Boxes(Collider2D c)
        {
            if (c is BoxCollider2D b)
                yield return new Box { x = c.transform.position.x, y = c.transform.position.y, w = b.size.x, h = b.size.y };
            else if (c.GetComponent<Tilemaps.Tilemap>() is Tilemaps.Tilemap map)
                foreach (var cell in map.tiles.Keys) yield return new Box { x = cell.x + 0.5f, y = cell.y + 0.5f, w = 1, h = 1 };
        }

        private const float Tolerance = 0.001f;
        private static float OverlapX(Box a, Box b) => (a.w + b.w) / 2 - Math.Abs(a.x - b.x);
        private static float OverlapY(Box a, Box b) => (a.h + b.h) / 2 - Math.Abs(a.y - b.y);
        private static bool Overlap(Box a, Box b) => OverlapX(a, b) > Tolerance && OverlapY(a, b) > Tolerance;
        private static bool Overlap(Collider2D a, Collider2D b) => Boxes(a).Any(x => Boxes(b).Any(y => Overlap(x, y)));

        /// <summary>
        /// Sends OnTriggerEnter2D for each contact that begins (trigger or not), then puts a solid box that
        /// moved into another solid collider back along its move until the two only touch.
        /// </summary>
        private static void Physics(Dictionary<Transform, Vector3> before)
        {
            var all = Components<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j])) now.Add((all[i], all[j]));
            // Here two solid colliders also get OnTriggerEnter2D, and no Rigidbody2D is needed.
            // Unity sends OnTriggerEnter2D only when one of the pair is a trigger, sends
            // OnCollisionEnter2D otherwise, and needs a Rigidbody2D on one of them.
            foreach (var (a, b) in now.Where(p => !contacts.Contains(p)).ToArray())
            {
                Message(a.gameObject, "OnTriggerEnter2D", b);
                Message(b.gameObject, "OnTriggerEnter2D", a);
            }
            contacts = now;
            foreach (var c in all.OfType<BoxCollider2D>())
            {
                if (c.isTrigger || !c || !before.TryGetValue(c.transform, out var from)) continue;
                var move = c.transform.position - from;
                if (move.x == 0 && move.y == 0) continue;
                float t = 1;
                var self = Boxes(c).First();
                foreach (var other in all.Where(o => !o.isTrigger && o.gameObject != c.gameObject))
                    foreach (var box in Boxes(other).Where(box => Overlap(self, box)))
                    {
                        float tx = move.x != 0 ? 1 - OverlapX(self, box) / Math.Abs(move.x) : float.NegativeInfinity;
                        float ty = move.y != 0 ? 1 - OverlapY(self, box) / Math.Abs(move.y) : float.NegativeInfinity;
                        t = Math.Min(t, Math.Max(0, Math.Max(tx, ty)));
                    }
                c.transform.position = from + move * t;
            }
        }

        internal static Collider2D Raycast(Vector2 p) => Components<Collider2D>().FirstOrDefault(c =>
            Boxes(c).Any(b => Math.Abs(p.x - b.x) <= b.w / 2 && Math.Abs(p.y - b.y) <= b.h / 2));
    }
}
