// Stand-in for the Unity engine: the host side of the player loop (not a Unity type): steps frames, resets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives the frame loop for these UnityEngine classes. Step advances Time, sends Start once to
    /// each awoken, enabled and active component, then sends the per-frame messages, resumes
    /// coroutines and invokes, and runs deferred destroys. Reset clears objects, queues and Time
    /// between runs. Messages are found by reflection and cached by type, name and argument count,
    /// and exceptions thrown inside them are recorded in Errors and logged.
    /// </summary>
    public static class Host
    {
        // Set by Application.Quit; the host's loop ends.
        public static bool QuitRequested;

        // Every exception a message, coroutine or scene build threw (also logged), until Reset.
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static bool inEndOfFrame;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        class Invocation
        {
            public MonoBehaviour target;
            public string methodName;
            public double at;
            public int frame;
        }

        // One frame: Start, Update, LateUpdate, coroutines and Invoke, OnGUI, end of frame, destroys, scene load.
        public static void Step(float deltaTime = 1f / 30f)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.timeValue += Time.deltaTime;
            foreach (Component c in Live())
                if (!c.started && c.awoken && !c.destroyed && c.IsEnabled && c.gameObject.activeInHierarchy)
                {
                    c.started = true;
                    IEnumerator routine = Send(c, "Start") as IEnumerator;
                    if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine, null);
                }
            // No FixedUpdate is ever sent, whereas Unity calls it on a fixed timestep before
            // Update.
            Dispatch("Update");
            Dispatch("LateUpdate");
            // Coroutines resume after LateUpdate here, whereas in Unity yield null and
            // WaitForSeconds resume between Update and LateUpdate.
            RunCoroutines(false);
            RunInvokes();
            // OnGUI goes out once per frame here, whereas Unity sends it once per GUI event, so at
            // least twice a frame for Layout and Repaint.
            Dispatch("OnGUI");
            GUI.Clicked = null;
            inEndOfFrame = true;
            RunCoroutines(true);
            inEndOfFrame = false;
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                Object.DestroyImmediate(o);
            }
            Application.EndOfFrame();
        }

        // Steps frames until that much unscaled time has passed (or Quit was asked for).
        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++) Step(deltaTime);
        }

        // Destroys every scene object (kept ones too); scenes, Resources registrations and settings stay.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.asset) go.DestroyTree();
            toDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            Errors.Clear();
            Time.timeValue = 0;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.Clear();
            Application.Clear();
            QuitRequested = false;
        }

        static List<Component> Live()
        {
            List<Component> all = new List<Component>();
            foreach (GameObject go in objects) all.AddRange(go.components);
            return all;
        }

        static void Dispatch(string message)
        {
            foreach (Component c in Live())
                if (c.started && !c.destroyed && c.IsEnabled && c.gameObject.activeInHierarchy) Send(c, message);
        }

        // A method by name at any access level, the most derived first; parameterCount -1 means 0 or 1.
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.FullName + ":" + name + ":" + parameterCount;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == name && !m.IsGenericMethodDefinition && (parameterCount < 0 ? count <= 1 : count == parameterCount))
                    {
                        found = m;
                        break;
                    }
                }
            methods[key] = found;
            return found;
        }

        // Sends a Unity message if the component declares it.
        internal static object Send(Component c, string message, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), message, args.Length);
            return m == null ? null : Call(c, m, args);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, methodName);
            coroutines.Add(co);
            co.Advance();
            return co;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (co.Ready(endOfFrame)) co.Advance();
            }
            coroutines.RemoveAll(co => co.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner && co.methodName == methodName) co.done = true;
        }

        // Coroutines of destroyed or inactive objects end.
        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine co in coroutines)
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
        }

        internal static void AddInvoke(MonoBehaviour target, string methodName, float delay)
        {
            invokes.Add(new Invocation { target = target, methodName = methodName, at = Time.timeValue + delay, frame = Time.frameCount });
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!i.target.destroyed && (Time.frameCount <= i.frame || Time.timeValue < i.at - 1e-6)) continue;
                invokes.Remove(i);
                if (i.target.destroyed) continue;
                MethodInfo m = FindMethod(i.target.GetType(), i.methodName, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.methodName + " couldn't be called.");
                else Call(i.target, m, new object[0]);
            }
        }
    }
}
