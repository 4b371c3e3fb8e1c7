// Stand-in for the Unity engine's player loop (not Unity's code): the host registers scenes and
// steps frames; this calls the scripts' own, often private, Awake, OnEnable, Start, Update and
// OnDisable, and resumes their coroutines.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool building;
        static bool inFrame;
        static int pendingScene = -1;
        static int frame;
        internal static double clock;
        internal static int activeScene = -1;
        internal static readonly HashSet<int> mouseDown = new HashSet<int>();
        internal static readonly HashSet<KeyCode> keyUp = new HashSet<KeyCode>();

        /// <summary>Adds a scene to the build, in order, or replaces the one of that name.</summary>
        public static void RegisterScene(string name, Action build)
        {
            int index = scenes.FindIndex(scene => scene.Key == name);
            if (index >= 0)
            {
                scenes[index] = new KeyValuePair<string, Action>(name, build);
            }
            else
            {
                scenes.Add(new KeyValuePair<string, Action>(name, build));
            }
        }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(scene => scene.Key == name);
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < scenes.Count ? scenes[index].Key : "";
        }

        /// <summary>Ends the scene's objects but those kept by DontDestroyOnLoad, builds the scene
        /// anew, then wakes it. A load asked for during a frame happens at the end of that frame.</summary>
        internal static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                throw new ArgumentException("Scene " + index + " is not in the build");
            }
            // Unity's SceneManager.LoadScene finishes in the next frame. Here a load asked for
            // outside Step happens at once, and one asked for inside Step happens after that
            // frame's coroutines.
            if (inFrame)
            {
                pendingScene = index;
                return;
            }
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (!gameObject.keptOnLoad)
                {
                    Destroy(gameObject);
                }
            }
            activeScene = index;
            building = true;
            try
            {
                scenes[index].Value();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.active)
                {
                    Wake(gameObject);
                }
            }
        }

        /// <summary>Mouse button goes down on the next frame.</summary>
        public static void PressMouse(int button)
        {
            mouseDown.Add(button);
        }

        /// <summary>The key comes up on the next frame.</summary>
        public static void ReleaseKey(KeyCode key)
        {
            keyUp.Add(key);
        }

        /// <summary>One frame: Start on the scripts that have not started, Update on every active,
        /// enabled script, then the coroutines whose wait is over.</summary>
        public static void Step(float seconds)
        {
            // Each frame runs only Start, Update and coroutines. Unlike Unity's loop, there is no
            // FixedUpdate, LateUpdate, physics or rendering.
            inFrame = true;
            frame++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            try
            {
                foreach (Behaviour behaviour in Running())
                {
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start", null);
                    }
                }
                foreach (Behaviour behaviour in Running())
                {
                    if (behaviour.started && behaviour.enabled && behaviour.gameObject.active && !behaviour.gameObject.destroyed)
                    {
                        Call(behaviour, "Update", null);
                    }
                }
                foreach (Coroutine coroutine in coroutines.ToArray())
                {
                    if (frame >= coroutine.resumeFrame && clock + 1e-6 >= coroutine.resumeAt)
                    {
                        coroutines.Remove(coroutine);
                        Resume(coroutine);
                    }
                }
            }
            finally
            {
                inFrame = false;
                mouseDown.Clear();
                keyUp.Clear();
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
        }

        /// <summary>Clears the engine for a new run: every object, coroutine and input, the clock,
        /// the time scale, the listener's pause and the ad SDK's state.</summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                Destroy(gameObject);
            }
            coroutines.Clear();
            mouseDown.Clear();
            keyUp.Clear();
            pendingScene = -1;
            activeScene = -1;
            clock = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            Tapdaq.AdManager.Reset();
        }

        static List<Behaviour> Running()
        {
            List<Behaviour> running = new List<Behaviour>();
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (!gameObject.active)
                {
                    continue;
                }
                foreach (Component component in gameObject.components)
                {
                    if (component is MonoBehaviour behaviour && behaviour.awoken && behaviour.enabled)
                    {
                        running.Add(behaviour);
                    }
                }
            }
            return running;
        }

        internal static void Resume(Coroutine coroutine)
        {
            GameObject owner = coroutine.owner.gameObject;
            if (owner.destroyed || !owner.active || !coroutine.routine.MoveNext())
            {
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = clock + (wait != null ? wait.seconds : 0);
            coroutine.resumeFrame = frame + 1;
            coroutines.Add(coroutine);
        }

        internal static void Added(Component component)
        {
            GameObject gameObject = component.gameObject;
            if (!building && gameObject.active && objects.Contains(gameObject))
            {
                Wake(gameObject);
            }
        }

        /// <summary>Awake on each script not yet awake, then OnEnable on the enabled ones.</summary>
        static void Wake(GameObject gameObject)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                Behaviour behaviour = component as Behaviour;
                if (!(component is MonoBehaviour) || gameObject.destroyed || !gameObject.active)
                {
                    continue;
                }
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake", null);
                }
                if (behaviour.enabled)
                {
                    Call(behaviour, "OnEnable", null);
                }
            }
        }

        internal static void Activated(GameObject gameObject, bool active)
        {
            if (building || !objects.Contains(gameObject))
            {
                return;
            }
            if (active)
            {
                Wake(gameObject);
            }
            else
            {
                Disable(gameObject);
            }
        }

        internal static void Toggled(Behaviour behaviour)
        {
            if (!building && behaviour.awoken && behaviour.gameObject.active && !behaviour.gameObject.destroyed)
            {
                Call(behaviour, behaviour.enabled ? "OnEnable" : "OnDisable", null);
            }
        }

        static void Disable(GameObject gameObject)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken && behaviour.enabled)
                {
                    Call(behaviour, "OnDisable", null);
                }
            }
        }

        internal static void Destroy(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            if (gameObject.active && objects.Contains(gameObject))
            {
                Disable(gameObject);
            }
            // The object is ended at once, where Unity delays destruction until after the current
            // Update loop, and no OnDestroy is called here.
            gameObject.destroyed = true;
            objects.Remove(gameObject);
        }

        /// <summary>Calls a script's message method, public or private, declared on its class or a
        /// base class, with no argument or the one given.</summary>
        internal static void Call(Component component, string method, object argument)
        {
            Type type = component.GetType();
            string key = type.FullName + "." + method;
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                for (Type declaring = type; info == null && declaring != null; declaring = declaring.BaseType)
                {
                    foreach (MethodInfo candidate in declaring.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == method && candidate.GetParameters().Length == (argument == null ? 0 : 1))
                        {
                            info = candidate;
                        }
                    }
                }
                methods[key] = info;
            }
            if (info == null)
            {
                return;
            }
            try
            {
                info.Invoke(component, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException error)
            {
                // A script's exception is rethrown and ends the frame here, where Unity logs it
                // and carries on with the other scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error.InnerException).Throw();
            }
        }
    }
}
