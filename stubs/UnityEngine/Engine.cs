// Stand-in for the Unity player loop: frames on simulated time (50 a second), the lifecycle messages,
// coroutines, Invoke, deferred Destroy, scene loading (UnityEngine.SceneManagement) and the physics
// step. Engine itself is not Unity's: it is what the host uses to build scenes and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        internal static int pendingScene = -1;
        internal static AsyncOperation pendingAsync;

        /// <summary>The builders of the scenes, by build index: each makes a scene's objects.</summary>
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        /// <summary>The live objects of the scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects.ToList();

        /// <summary>Forgets every object and all timing, as a fresh start of the program.</summary>
        public static void Reset()
        {
            objects.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear();
            pendingScene = -1; pendingAsync = null;
            Time.Reset();
            DG.Tweening.DOTween.tweens.Clear();
            Application.quitRequested = false;
        }

        /// <summary>Loads the first scene, then tells every behaviour the application is not paused.</summary>
        public static void Boot(int scene)
        {
            Load(scene);
            Broadcast("OnApplicationPause", false);
        }

        public static void Broadcast(string message, object value = null)
        {
            foreach (var b in Live()) Send(b, message, value);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static void Send(MonoBehaviour b, string message, object value = null)
        {
            try { b.Call(message, value); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException.ToString()); }
        }

        internal static IEnumerable<MonoBehaviour> Behaviours(GameObject go) =>
            go.components.OfType<MonoBehaviour>().Concat(go.transform.children.ToList().SelectMany(c => Behaviours(c.gameObject)));

        static List<MonoBehaviour> Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Awake(MonoBehaviour b)
        {
            if (building || b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Awake(b);
            foreach (var c in go.transform.children.ToList()) Activate(c.gameObject);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is not null) doomed.Add((obj, Time.time + t));
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var c in go.transform.children.ToList()) Kill(c.gameObject);
            go.transform.m_parent?.children.Remove(go.transform);
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        static void Load(int index)
        {
            foreach (var go in objects.Where(o => o.transform.m_parent is null && !o.dontDestroy).ToList()) Kill(go);
            building = true;
            try { scenes[index](); }
            finally { building = false; }
            foreach (var go in objects.Where(o => o.transform.m_parent is null).ToList()) Activate(go);
        }

        /// <summary>Runs one frame: Start, FixedUpdate and physics, Update, coroutines, Invoke, tweens, OnGUI, end of frame.</summary>
        public static void Frame()
        {
            Time.NextFrame();
            if (pendingAsync != null && pendingAsync.allowSceneActivation) { pendingScene = pendingAsync.scene; pendingAsync.isDone = true; pendingAsync = null; }
            if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; Load(s); }

            foreach (var b in Live().Where(b => !b.started && Runs(b))) { b.started = true; Send(b, "Start"); }
            // FixedUpdate and the physics step run exactly once per frame whenever timeScale is
            // above zero, whatever its value, unlike Unity, where a lower timeScale makes fixed
            // steps rarer and a higher one makes several run in one frame.
            if (Time.timeScale > 0)
            {
                Time.fixedStep = true;
                foreach (var b in Live().Where(Runs)) Send(b, "FixedUpdate");
                Physics.Step(0.02f);
                Time.fixedStep = false;
            }
            foreach (var b in Live().Where(b => b.started && Runs(b))) Send(b, "Update");
            Resume(false);
            foreach (var i in invokes.Where(i => Time.time >= i.at).ToList())
            {
                if (i.owner == null) { invokes.Remove(i); continue; }
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                Send(i.owner, i.method);
            }
            DG.Tweening.DOTween.Update(Time.deltaTime);
            foreach (var b in Live().Where(b => b.started && Runs(b))) Send(b, "OnGUI");
            Input.EndFrame();
            Resume(true);
            // Only GameObjects are ever taken out here: Destroy on a component or any other Object
            // is queued and then dropped with no effect, unlike Unity, which removes the
            // component.
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                if (d.obj is GameObject go) Kill(go);
            }
            invokes.RemoveAll(i => i.owner == null);
            coroutines.RemoveAll(c => c.done || c.owner == null);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.owner == null || c.endOfFrame != endOfFrame || (!endOfFrame && c.frame == Time.frameCount)) continue;
                if (c.resumeAt > (c.realtime ? Time.unscaledTime : Time.time)) continue;
                try { c.Step(); }
                catch (Exception e) { c.done = true; Debug.Log(e.ToString()); }
            }
        }
    }

    public class AsyncOperation
    {
        internal int scene;
        public bool allowSceneActivation = true;
        public bool isDone;
    }

    public static class Time
    {
        static float m_time, m_unscaled;
        internal static bool fixedStep;
        public static float timeScale = 1;
        public static int frameCount;
        public static float time => m_time;
        public static float unscaledTime => m_unscaled;
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds scaled by timeScale, never a measured frame time
        /// as in Unity.
        /// </summary>
        public static float deltaTime => fixedStep ? 0.02f : 0.02f * timeScale;
        internal static void NextFrame() { frameCount++; m_time += 0.02f * timeScale; m_unscaled += 0.02f; }
        /// <summary>The wall clock (Unix seconds) when the program started.</summary>
        internal static long started;
        internal static void Reset() { m_time = m_unscaled = 0; frameCount = 0; timeScale = 1; started = DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) =>
            Engine.pendingAsync = new AsyncOperation { scene = sceneBuildIndex };
    }
}
