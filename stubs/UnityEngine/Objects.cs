// Stand-in for the Unity engine's object model (not Unity's code): game objects, components and
// scripts, as far as the game's scripts use them. Engine.cs runs their messages and frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>Copies a GameObject asset into the scene: its name with "(Clone)", its tag and
        /// the given position. The game's prefabs are blank placeholders, so no components are copied.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.transform.position = position;
            return copy as T;
        }

        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                Engine.Destroy(gameObject);
            }
        }

        /// <summary>The components of type T on the scene's active objects, in the order the objects were made.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in Engine.objects)
            {
                if (gameObject.active)
                {
                    foreach (Component component in gameObject.components)
                    {
                        if (component is T match)
                        {
                            found.Add(match);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Component component = target as Component;
            (component != null ? component.gameObject : (GameObject)target).keptOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keptOnLoad;
        internal bool destroyed;
        public string tag = "Untagged";

        /// <summary>A new object in the running scene, as in Unity.</summary>
        public GameObject(string name) : this(name, true)
        {
        }

        /// <summary>An asset (a loaded prefab) stays out of the scene until it is instantiated.</summary>
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        public Transform transform { get; private set; }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            return components.Find(component => component.GetType().Name == type);
        }

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                Engine.Activated(this, value);
            }
        }

        /// <summary>Calls methodName on every script of this active object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (active && !destroyed)
            {
                foreach (Component component in components.ToArray())
                {
                    Engine.Call(component, methodName, value);
                }
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(found => found.active && found.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(found => found.active && found.tag == tag);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>Position and rotation in world space; the scenes here have no parent objects, so
    /// localPosition is the same as position.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        public Vector3 localPosition { get { return position; } set { position = value; } }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>Turning a script on or off calls its OnEnable or OnDisable, once its object is awake.</summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    Engine.Toggled(this);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now; the engine resumes it after each frame's Updates.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.Resume(coroutine);
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal double resumeAt;
        internal int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    /// <summary>Waits the given seconds of scaled time, so nothing passes while Time.timeScale is 0.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
