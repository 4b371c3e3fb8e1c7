// Stand-in for Unity's built-in components and assets (not Unity's code). Nothing is drawn, heard
// or simulated: each keeps the state the game's scripts set and read, and sounds are printed.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name;
        }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        Material current;
        bool instanced;
        public bool enabled = true;

        /// <summary>As in Unity, reading the material gives this renderer's own copy of what was
        /// set, named "&lt;name&gt; (Instance)"; later reads give the same copy.</summary>
        public Material material
        {
            get
            {
                if (!instanced && current != null)
                {
                    current = new Material(current) { name = current.name + " (Instance)" };
                    instanced = true;
                }
                return current;
            }
            set
            {
                current = value;
                instanced = false;
            }
        }

        /// <summary>What was last set or copied, without making a copy.</summary>
        public Material sharedMaterial { get { return current; } }
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    /// <summary>Plays no animation; remembers the state last asked for.</summary>
    public class Animator : Behaviour
    {
        public string currentState { get; private set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            currentState = stateName;
        }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound: " + name + (AudioListener.pause ? " (muted)" : ""));
        }

        public void Stop()
        {
            if (isPlaying)
            {
                Console.WriteLine("sound stops: " + name);
            }
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        /// <summary>While set, every sound is silent.</summary>
        public static bool pause;
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera on the active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
                return tagged != null ? tagged.GetComponent<Camera>() : null;
            }
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
    }
}
