// Stand-in for the game engine's API (not the engine): the host's frame loop, messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        /// <summary>Exceptions thrown by messages and coroutines (each is also written to standard error).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>What SystemInfo.systemMemorySize answers, in MB; this machine's memory by default.</summary>
        public static int SystemMemorySize = MachineMemory();

        /// <summary>How long a frame takes on the device, in seconds: 1/60 unless a slower device is played.</summary>
        public static float FrameTime = 1f / 60;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool inFrame;
        static int frameCount;

        static int MachineMemory() => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);

        /// <summary>
        /// Runs frames of FrameTime (1/60 s): Start, Update, coroutines, end-of-frame coroutines, then the
        /// deferred Destroys. In edit mode only [ExecuteInEditMode] classes get Start and Update.
        /// </summary>
        public static void RunFrames(int count, bool editMode = false)
        {
            Application.isPlaying = !editMode;
            for (int n = 0; n < count; n++)
            {
                frameCount++;
                inFrame = true;
                Time.deltaTime = FrameTime;
                Time.time += Time.deltaTime;
                keysDown.Clear();
                keysDown.UnionWith(keysPressed);
                keysPressed.Clear();
                foreach (var b in behaviours.ToArray())
                    if (Runs(b, editMode) && !b.started) { b.started = true; Send(b, "Start"); }
                foreach (var b in behaviours.ToArray())
                    if (Runs(b, editMode) && b.started) Send(b, "Update");
                if (!editMode)
                {
                    foreach (var c in routines.ToArray())
                        if (!c.done && c.frame < frameCount && Ready(c.waitFor)) Step(c);
                    foreach (var c in routines.ToArray())
                        if (!c.done && c.waitFor is WaitForEndOfFrame) Step(c);
                }
                routines.RemoveAll(c => c.done);
                foreach (var o in pendingDestroy.ToArray()) Object.DestroyImmediate(o);
                pendingDestroy.Clear();
                keysDown.Clear();
                inFrame = false;
            }
        }

        /// <summary>Input.GetKeyDown(key) is true during the next frame only.</summary>
        public static void PressKey(KeyCode key) => keysPressed.Add(key);

        /// <summary>Sends OnTriggerEnter(other) to the target's scripts.</summary>
        public static void SendTrigger(GameObject target, Collider other)
        {
            foreach (var c in target.components.ToArray())
                if (c is MonoBehaviour b && b) Send(b, "OnTriggerEnter", other);
        }

        /// <summary>
        /// Destroys every object and forgets coroutines; Time back to 0; PlayerPrefs emptied in memory
        /// (the PLAYER_PREFS file is read again on next use); flags, keys and Exceptions cleared.
        /// </summary>
        public static void Reset()
        {
            foreach (var g in objects.ToArray())
                if (g.transform.parent == null) Object.DestroyImmediate(g);
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            pendingDestroy.Clear();
            keysDown.Clear();
            keysPressed.Clear();
            inFrame = false;
            frameCount = 0;
            Time.time = Time.deltaTime = 0;
            Application.isPlaying = false;
            PlayerPrefs.Forget();
            QuitRequested = false;
            SystemMemorySize = MachineMemory();
            FrameTime = 1f / 60;
            Exceptions.Clear();
        }

        static bool Runs(MonoBehaviour b, bool editMode) =>
            b && b.enabled && b.gameObject.activeInHierarchy &&
            (!editMode || b.GetType().IsDefined(typeof(ExecuteInEditMode), false));

        // A request being waited for finishes within the frame, so results do not depend on timing.
        static bool Ready(object waitFor)
        {
            if (waitFor is WWW www) { www.Wait(); return true; }
            if (waitFor is Coroutine c) return c.done;
            return !(waitFor is WaitForEndOfFrame);
        }

        internal static void Step(Coroutine c)
        {
            c.frame = frameCount;
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
                c.waitFor = c.routine.Current;
                if (c.waitFor is IEnumerator nested) c.waitFor = c.owner.StartCoroutine(nested);
            }
            catch (Exception e)
            {
                c.done = true;
                Report(e);
            }
        }

        // Awake on first activation, then OnEnable/OnDisable as the script's enabled state in an
        // active object changes; a deactivated or dying script's coroutines stop, and a dying script
        // that woke gets OnDestroy.
        internal static void Sync(MonoBehaviour b, bool dying)
        {
            bool active = !dying && !b.destroyed && b.gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                active = !b.destroyed && b.gameObject.activeInHierarchy;
            }
            if (!active)
                foreach (var c in routines)
                    if (c.owner == (object)b) c.done = true;
            bool enable = active && b.enabled;
            if (enable != b.enableSent)
            {
                b.enableSent = enable;
                Send(b, enable ? "OnEnable" : "OnDisable");
            }
            if (dying && b.awoken) Send(b, "OnDestroy");
        }

        internal static void SyncTree(GameObject g)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour b) Sync(b, false);
            foreach (Transform child in g.transform) SyncTree(child.gameObject);
        }

        // Finds the message on the script's class or its bases, private ones included.
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == message && m.GetParameters().Length == args.Length) { method = m; break; }
                methods[key] = method;
            }
            if (method == null) return;
            try
            {
                if (method.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        static void Report(Exception e)
        {
            Console.Error.WriteLine(e);
            Exceptions.Add(e);
        }
    }
}
