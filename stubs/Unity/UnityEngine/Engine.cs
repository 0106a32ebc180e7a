// Stand-in for Unity's player loop and MonoBehaviour: messages (Awake, Start, Update, LateUpdate,
// OnApplicationFocus, OnApplicationQuit, OnDestroy), Invoke, coroutines and SendMessage, driven by
// the host's calls to Host.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public class Coroutine : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.timed.Add(new Engine.Timed { owner = this, method = methodName, at = Time.time + time, repeat = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.timed.Add(new Engine.Timed { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate }); }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this, it = routine };
            Engine.routines.Add(r);
            Engine.Resume(r);
            return new Coroutine();
        }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.Find(GetType(), methodName, 0);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>What the host (the program that plays Unity's part) calls to run the game.</summary>
    public static class Host
    {
        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Step(float deltaTime) { Engine.Step(deltaTime); }
        public static void PressKey(KeyCode key) { Input.pressed.Add(key); }
        /// <summary>Holds the mouse button down (Input.GetMouseButton(0)) until called with false.</summary>
        public static void HoldMouse(bool down) { Input.held = down; }
        /// <summary>Sends OnApplicationFocus(focus) to every live behaviour, as going to the background and back does.</summary>
        public static void Focus(bool focus) { Engine.Broadcast("OnApplicationFocus", focus); }
        /// <summary>Sends OnApplicationQuit to every live behaviour.</summary>
        public static void Quit() { Engine.Broadcast("OnApplicationQuit", null); Application.quitRequested = true; }
        public static bool QuitRequested { get { return Application.quitRequested; } }
        /// <summary>Every exception a message threw (each is also printed).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Every active object in the scene.</summary>
        public static List<GameObject> ActiveObjects() { return Engine.objects.FindAll(g => g.activeInHierarchy); }
        /// <summary>Removes every scene object and pending call, as loading a new scene would.</summary>
        public static void Reset()
        {
            foreach (GameObject g in Engine.objects.ToArray()) if (!g.isAsset && g.transform.parent == null) g.DestroyNow();
            Engine.timed.Clear(); Engine.routines.Clear(); Engine.destroyQueue.Clear();
            Application.quitRequested = false;
        }
    }

    internal static class Engine
    {
        internal class Timed { public MonoBehaviour owner; public string method; public float at, repeat; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator it; public float wakeAt; public int frame; public bool done; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Timed> timed = new List<Timed>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static int frame;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Find(Type t, string name, int argCount)
        {
            string key = t.FullName + "." + name + "/" + argCount;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type b = t; b != null && m == null; b = b.BaseType)
                foreach (MethodInfo mi in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == argCount) { m = mi; break; }
            return methods[key] = m;
        }

        /// <summary>Calls a message on a component if it has it; an exception is printed and play goes on.</summary>
        internal static void Send(Component c, string name, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), name, args.Length);
            if (m == null && args.Length > 0) { m = Find(c.GetType(), name, 0); args = new object[0]; }
            if (m == null) return;
            Call(() => m.Invoke(c, args));
        }
        internal static void Call(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.WriteLine("Exception: " + e);
                Host.Errors.Add(e);
            }
        }

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour && c.awoken && c.isEnabled) list.Add((MonoBehaviour)c);
            return list;
        }

        internal static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour b in Live()) if (arg == null) Send(b, message); else Send(b, message, arg);
        }

        internal static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            frame++;
            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> fresh = Live().FindAll(b => !b.started);
                if (fresh.Count == 0) break;
                foreach (MonoBehaviour b in fresh) if (!b.started && !b.destroyed) { b.started = true; Send(b, "Start"); }
            }
            foreach (MonoBehaviour b in Live()) if (b.started && !b.destroyed && b.isEnabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (Timed t in timed.ToArray())
            {
                if (!t.owner) { timed.Remove(t); continue; }
                if (Time.time < t.at) continue;
                if (t.repeat < 0) timed.Remove(t); else t.at += Math.Max(t.repeat, 0.0001f);
                // A name with no matching method is skipped silently here, whereas Unity logs an
                // error that the method couldn't be called.
                Send(t.owner, t.method);
            }
            foreach (Routine r in routines.ToArray())
                if (r.wakeAt <= Time.time && r.frame < frame) Resume(r);
            routines.RemoveAll(r => r.done);
            foreach (MonoBehaviour b in Live()) if (b.started && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "LateUpdate");
            foreach (Object o in destroyQueue.ToArray()) Object.DestroyImmediate(o);
            destroyQueue.Clear();
            Input.pressed.Clear();
        }

        internal static void Resume(Routine r)
        {
            if (r.done) return;
            if (!r.owner || !r.owner.gameObject.activeInHierarchy) { r.done = true; return; }
            r.frame = frame;
            bool more = false;
            Call(() => more = r.it.MoveNext());
            if (!more) { r.done = true; return; }
            WaitForSeconds w = r.it.Current as WaitForSeconds;
            // Only WaitForSeconds delays a routine; any other yielded value, including the
            // Coroutine that StartCoroutine returns, resumes it on the next frame, whereas Unity
            // waits for a yielded coroutine to finish.
            r.wakeAt = w != null ? Time.time + w.seconds : 0;
        }
    }
}
