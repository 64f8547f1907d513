/*
 * A stand-in for the Unity engine, written for the scripts in src/: the built-in components,
 * input, time, scenes and the application. No rendering, sound output or physics beyond trigger
 * overlaps and raycasts against collider boxes.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        /// <summary>Host side: the box's center, relative to the object's position, and its size.</summary>
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 Center => (Vector2)transform.position + offset;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>The first enabled collider whose box the segment from origin crosses.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (Collider2D c in World.Colliders())
            {
                float enter = 0, exit = distance;
                if (Slab(origin.x, direction.x, c.Center.x, c.size.x, ref enter, ref exit)
                    && Slab(origin.y, direction.y, c.Center.y, c.size.y, ref enter, ref exit) && enter < best)
                {
                    best = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Slab(float start, float dir, float center, float size, ref float enter, ref float exit)
        {
            float min = center - size / 2, max = center + size / 2;
            if (dir == 0)
                return start >= min && start <= max && enter <= exit;
            float t1 = (min - start) / dir, t2 = (max - start) / dir;
            enter = System.Math.Max(enter, System.Math.Min(t1, t2));
            exit = System.Math.Min(exit, System.Math.Max(t1, t2));
            return enter <= exit;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        /// <summary>Host side: how long a state started by SetTrigger lasts, in seconds.</summary>
        public float stateLength = 0.5f;
        /// <summary>Host side: the current state's name, empty once its length has passed.</summary>
        public string state => World.time < stateEnd ? currentState : "";
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string currentState;
        double stateEnd;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetTrigger(string name)
        {
            currentState = name;
            stateEnd = World.time + stateLength;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state };
        }
    }

    public class AudioClip : Object
    {
        public readonly float length;

        /// <summary>Host side: a clip that plays for length seconds.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double playEnd;

        public bool isPlaying => clip != null && World.time < playEnd;

        public void Play() => playEnd = World.time + (clip != null ? clip.length : 0);
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public bool flipX;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;

        public static Camera main
        {
            get
            {
                foreach (GameObject o in World.objects)
                    if (o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() is Camera c && c.enabled)
                        return c;
                return null;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        static readonly HashSet<string> keys = new HashSet<string>();
        static float horizontal;

        /// <summary>Host side: holds the horizontal axis at value for this frame.</summary>
        public static void SetHorizontal(float value) => horizontal = value;

        /// <summary>Host side: presses a key ("space", "e", ",", "left shift", or "mouse 0") for this frame.</summary>
        public static void Press(string key) => keys.Add(key);

        internal static void Clear()
        {
            keys.Clear();
            horizontal = 0;
        }

        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
        public static bool GetKeyDown(string name) => keys.Contains(name);
        public static bool GetMouseButtonDown(int button) => keys.Contains("mouse " + button);
    }

    public static class Application
    {
        /// <summary>Host side: set by Quit; the host's loop ends on it.</summary>
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active = "";

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Makes sceneName the active scene; the objects the host built stay, as no scene files exist.</summary>
        public static void LoadScene(string sceneName) => active = sceneName;

        public static Scene GetSceneByName(string name) => new Scene { name = name };
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI
    {
    }
}
