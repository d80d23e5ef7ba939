// Stand-in for the Unity engine: the frame loop and coroutines (Scene), and the small class a host drives it with (Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the engine holds for one run: the objects, the coroutines and the frame loop.</summary>
    static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1) { method = m; break; }
                methods[(type, name)] = method;
            }
            return method;
        }

        /// <summary>Calls a magic method, as a coroutine when it returns IEnumerator; an exception is logged, as Unity does.</summary>
        static void Call(MonoBehaviour behaviour, string name, object argument = null)
        {
            MethodInfo method = Method(behaviour.GetType(), name);
            if (method == null) return;
            try
            {
                object result = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
                if (result is IEnumerator routine) behaviour.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void Message(GameObject target, string name, object argument)
        {
            foreach (Component c in target.components.ToArray())
                if (c is MonoBehaviour behaviour && !behaviour.destroyed) Call(behaviour, name, argument);
        }

        static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject o in objects.ToArray())
                foreach (Component c in o.components)
                    if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        static void Each(string name)
        {
            foreach (MonoBehaviour b in Running())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, name);
        }

        internal static void Advance(Coroutine c)
        {
            if (!coroutines.Contains(c)) coroutines.Add(c);
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.waitingOn = c.routine.Current;
            c.yieldFrame = frame;
            if (c.waitingOn is WaitForSeconds wait) c.resumeTime = Time.now + wait.seconds - 1e-6;
        }

        static void Resume(Predicate<Coroutine> ready)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (ready(c)) Advance(c);
            }
        }

        internal static void Frame()
        {
            frame++;
            Time.now += Time.deltaTime;
            foreach (MonoBehaviour b in Running())
            {
                if (b.started || !b.enabled || b.destroyed || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Call(b, "Start");
            }
            if (Time.timeScale != 0)
            {
                var waiting = coroutines.FindAll(c => c.waitingOn is WaitForFixedUpdate);
                // FixedUpdate and one physics step run exactly once per frame, using the frame's
                // deltaTime. Unity runs fixed steps on their own timestep, zero or several per
                // frame.
                Each("FixedUpdate");
                Physics.Step(Time.deltaTime);
                Resume(c => waiting.Contains(c) && c.waitingOn is WaitForFixedUpdate);
            }
            Each("Update");
            Resume(c => !(c.waitingOn is WaitForFixedUpdate) && c.yieldFrame < frame && (!(c.waitingOn is WaitForSeconds) || Time.now >= c.resumeTime));
            // OnGUI is called once per frame here; Unity calls it once per GUI event, often
            // several times a frame.
            Each("OnGUI");
            foreach (Object o in pendingDestroy.ToArray()) Remove(o);
            pendingDestroy.Clear();
            Input.keysDown.Clear();
            if (Application.levelToLoad is int level)
            {
                Application.levelToLoad = null;
                Clear();
                Host.Build(level);
            }
        }

        static void Remove(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                c.destroyed = true;
                c.owner.components.Remove(c);
                coroutines.RemoveAll(r => ReferenceEquals(r.owner, c));
                return;
            }
            var go = (GameObject)o;
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.destroyed = true;
            foreach (Component component in go.components) component.destroyed = true;
            coroutines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, go));
            Transform parent = go.transform.parentTransform;
            if (!ReferenceEquals(parent, null)) parent.children.Remove(go.transform);
            objects.Remove(go);
        }

        internal static void Clear()
        {
            foreach (GameObject o in objects.ToArray()) Remove(o);
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            Physics.Reset();
        }

        internal static void Restart() { Clear(); frame = 0; }
    }

    /// <summary>The host's part (a test or the example): frames, level builders, clips, touches, keys, screen and reset.</summary>
    public static class Host
    {
        static readonly Dictionary<object, Action> builders = new Dictionary<object, Action>();

        /// <summary>True once the game has called Application.Quit.</summary>
        public static bool QuitRequested { get { return Application.quit; } }

        public static void Frame() { Scene.Frame(); }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Scene.Frame();
        }

        public static void SetLevel(int index, Action build) { builders[index] = build; }

        public static void SetLevel(string name, Action build) { builders[name] = build; }

        internal static void Build(object level)
        {
            if (builders.TryGetValue(level, out Action build)) build();
        }

        public static void AddClip(Animation animation, string name, float length)
        {
            if (!animation.clips.ContainsKey(name)) animation.order.Add(name);
            animation.clips[name] = new AnimationState { length = length };
        }

        public static Touch Touch(float x, float y, TouchPhase phase, float deltaX = 0, float deltaY = 0)
        {
            return new Touch { touchPosition = new Vector2(x, y), touchDelta = new Vector2(deltaX, deltaY), touchPhase = phase };
        }

        /// <summary>The touches down from the next frame on, until set again.</summary>
        public static void SetTouches(params Touch[] touches) { Input.current = touches; }

        /// <summary>A key pressed in the next frame only.</summary>
        public static void PressKey(string name) { Input.keysDown.Add(name); }

        public static void SetScreen(int width, int height)
        {
            Screen.screenWidth = width;
            Screen.screenHeight = height;
        }

        /// <summary>Empties the scene and puts time, input, screen, saved values and level builders back as at launch.</summary>
        public static void Reset()
        {
            Scene.Restart();
            Time.now = 0;
            Time.timeScale = 1;
            Input.current = new Touch[0];
            Input.keysDown.Clear();
            SetScreen(1024, 768);
            PlayerPrefs.DeleteAll();
            Application.quit = false;
            Application.levelToLoad = null;
            builders.Clear();
        }
    }
}
