// A stand-in for the Unity engine: the player loop that the host drives one frame at a time, the
// clock, and held keys read the way Unity's default input settings read them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroys = new List<Object>();
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Empties the scene and starts the clock and the keys anew; PlayerPrefs are kept, as on disk.
        public static void Reset()
        {
            objects.Clear();
            destroys.Clear();
            routines.Clear();
            Physics.Reset();
            Input.Reset();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        // A prefab stays out of the scene until Instantiate copies it in.
        public static GameObject Prefab(GameObject g)
        {
            g.prefab = true;
            return g;
        }

        // One frame of a fixed 0.02 s; with a frame rate above the physics rate, some frames run
        // no physics step.
        public static void Frame(bool physicsStep = true)
        {
            Input.NextFrame();
            // Every frame lasts exactly 0.02 s of scaled time, so runs repeat exactly; Unity
            // measures the real frame time instead.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            // Awake and Start wait for the next Frame here, whereas Unity runs Awake inside
            // AddComponent. A behaviour added disabled is awoken but not started until it is
            // enabled.
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            if (physicsStep && Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Broadcast("Update");
            foreach (var r in routines.Where(r => r.at <= Time.time).ToList())
            {
                routines.Remove(r);
                if (r.owner) Resume(r.owner, r.routine);
            }
            foreach (Object o in destroys.ToList()) Remove(o);
            destroys.Clear();
        }

        public static void Frames(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Frame();
        }

        internal static List<T> Live<T>() => objects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>()) Send(b, message);
        }

        internal static void Send(GameObject g, string message, object arg)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Send(b, message, arg);
        }

        // Messages go only to started, enabled behaviours on active objects.
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message, args);
        }

        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
            {
                methods[(b.GetType(), message)] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Resume(owner, routine);

        static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static void Remove(Object o)
        {
            o.destroyed = true;
            if (o is Component c) c.gameObject.components.Remove(c);
            if (o is GameObject g)
            {
                objects.Remove(g);
                g.components.ForEach(x => x.destroyed = true);
                g.transform.children.ForEach(t => Remove(t.gameObject));
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1f;
    }

    public enum KeyCode { A, B, D, N, S, T, W, Space, Escape, Mouse0, Mouse1 }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), frame = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode> { ["Fire1"] = KeyCode.Mouse0, ["Fire2"] = KeyCode.Mouse1, ["Jump"] = KeyCode.Space };

        // The host holds and lets go of keys between frames.
        public static void Hold(KeyCode key) => held.Add(key);
        public static void Release(KeyCode key) => held.Remove(key);

        internal static void NextFrame()
        {
            down = held.Except(frame).ToHashSet();
            up = frame.Except(held).ToHashSet();
            frame = new HashSet<KeyCode>(held);
        }

        internal static void Reset()
        {
            held.Clear();
            frame.Clear();
            NextFrame();
        }

        public static bool GetKey(KeyCode key) => frame.Contains(key);
        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetButton(string buttonName) => GetKey(buttons[buttonName]);
        public static bool GetButtonDown(string buttonName) => GetKeyDown(buttons[buttonName]);
        public static bool GetButtonUp(string buttonName) => GetKeyUp(buttons[buttonName]);
        /// <summary>
        /// Axes jump straight to -1, 0 or 1 and read only A/D, or S/W for any other axis name.
        /// Unity's default axes ramp toward those values over several frames and also read the
        /// arrow keys.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? Axis(KeyCode.A, KeyCode.D) : Axis(KeyCode.S, KeyCode.W);
        static float Axis(KeyCode negative, KeyCode positive) => (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
    }
}
