// Stand-in for the Unity engine: the loop that plays the engine's part, time, coroutines, input, prefs and levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// The engine's loop. Each Step is one fixed step of 0.02 s: Start, FixedUpdate, physics, the coroutines
    /// that are due, Update, then the deferred Destroys.
    /// </summary>
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Builds level n when Application.LoadLevel(n) is called.</summary>
        public static Action<int> levelBuilder;
        internal static int steps;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int levelToLoad = -1;

        /// <summary>Empties the scene and sets time, input and levels back to their start.</summary>
        public static void Reset()
        {
            Clear();
            steps = 0;
            levelBuilder = null;
            Input.Reset();
        }

        static void Clear()
        {
            foreach (GameObject go in objects) Remove(go);
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            touching.Clear();
            levelToLoad = -1;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Step();
        }

        public static void Step()
        {
            steps++;
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live)
            {
                if (!b.started && b.enabled && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in live) Call(b, "FixedUpdate");
            Physics();
            foreach (Coroutine c in coroutines.ToArray())
            {
                // Coroutines resume here, before Update, unlike Unity, which resumes yields of
                // null or WaitForSeconds after all Updates.
                if (c.Due()) c.Advance();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
            DestroyDoomed();
            if (levelToLoad >= 0)
            {
                int level = levelToLoad;
                Clear();
                if (levelBuilder != null) levelBuilder(level);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b) live.Add(b);
                }
            }
            return live;
        }

        static void Call(MonoBehaviour b, string method, params object[] args)
        {
            if (!b.enabled || b.destroyed || (method != "Start" && !b.started)) return;
            if (!methods.TryGetValue((b.GetType(), method), out MethodInfo m))
            {
                m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(b.GetType(), method)] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                // An exception from any script escapes Step and stops the loop, unlike Unity,
                // which logs it and runs the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static IEnumerable<Collider2D> Colliders()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider2D collider && collider.enabled && !c.destroyed) yield return collider;
                }
            }
        }

        /// <summary>
        /// Moves each body by its velocity and turns it by its angular velocity, then sends the trigger and
        /// collision messages for each pair of overlapping boxes of which one has a Rigidbody2D.
        /// </summary>
        static void Physics()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null || !go.activeInHierarchy) continue;
                // Bodies move by velocity only: no gravity and no push-back from solid colliders,
                // unlike Unity's Rigidbody2D.
                go.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                if (body.angularVelocity != 0) go.transform.rotation = go.transform.rotation * Quaternion.Euler(0, 0, body.angularVelocity * Time.deltaTime);
            }
            List<Collider2D> colliders = new List<Collider2D>(Colliders());
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.rigidbody2D == null && b.rigidbody2D == null)) continue;
                    a.Box(out Vector2 amin, out Vector2 amax);
                    b.Box(out Vector2 bmin, out Vector2 bmax);
                    // Colliders are compared by their boxes, and no Exit message is ever sent when
                    // a pair parts, unlike Unity.
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y) continue;
                    now.Add((a, b));
                    string message = a.isTrigger || b.isTrigger ? "OnTrigger" : "OnCollision";
                    message += touching.Contains((a, b)) ? "Stay2D" : "Enter2D";
                    Send(a.gameObject, message, b);
                    Send(b.gameObject, message, a);
                }
            }
            touching = now;
        }

        static void Send(GameObject go, string message, Collider2D other)
        {
            object arg = message.StartsWith("OnTrigger") ? other : new Collision2D(other);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b) Call(b, message, arg);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            c.Advance();
            if (!c.done) coroutines.Add(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == owner) c.done = true;
            }
        }

        internal static void Destroy(Object obj)
        {
            doomed.Add(obj);
        }

        static void DestroyDoomed()
        {
            foreach (Object obj in doomed.ToArray())
            {
                if (obj is GameObject go) Remove(go);
                else if (obj is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
                else obj.destroyed = true;
            }
            doomed.Clear();
            objects.RemoveAll(go => go.destroyed);
        }

        static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform) Remove(child.gameObject);
            go.transform.parent = null;
            go.destroyed = true;
            // OnDestroy is never called here, unlike Unity.
            foreach (Component c in go.components) c.destroyed = true;
        }

        internal static void LoadLevel(int level)
        {
            levelToLoad = level;
        }
    }

    public static class Time
    {
        public static float time { get { return Host.steps * deltaTime; } }
        /// <summary>
        /// deltaTime is 0.02 in Update too, unlike Unity, where in Update it is the length of the
        /// last frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: it waits one step on null, for its time on WaitForSeconds, or on a WWW.</summary>
    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        int resumeStep;
        WWW request;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Due()
        {
            if (owner.destroyed) done = true;
            if (request != null) request.Wait();
            return !done && Host.steps >= resumeStep;
        }

        internal void Advance()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            request = routine.Current as WWW;
            resumeStep = Host.steps + 1;
            if (routine.Current is WaitForSeconds wait) resumeStep = Host.steps + Math.Max(1, (int)Math.Ceiling(wait.seconds / Time.deltaTime - 1e-3));
        }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>Set by the host, as a device would.</summary>
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// The set value comes back at once and an undefined axis gives 0, unlike Unity, which
        /// smooths keyboard axes and throws on undefined names.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float value) ? value : 0; }
        /// <summary>The host's setter for an axis, as a device would move it.</summary>
        public static void SetAxis(string name, float value) { axes[name] = value; }
        internal static void Reset()
        {
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out string value) ? value : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        /// <summary>
        /// Values live only in memory and Save does nothing, unlike Unity, which keeps them on disk
        /// between runs.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        /// <summary>At the end of the step, destroys the scene and calls the host's builder for the level.</summary>
        public static void LoadLevel(int level) { Host.LoadLevel(level); }
    }
}
