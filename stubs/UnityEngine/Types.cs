// A plain stand-in for the Unity engine: the values, physics, input, sound and small services that
// the game's scripts call. There is no simulation and no drawing; sound is a line on the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    /// <summary>Only the angle about z, which is all a 2D game turns by.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(0, 0, z) };
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
    }

    /// <summary>A box centred on its object.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform => collider?.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>With a zero direction: the collider under the point, the last created where several overlap.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Collider2D hit = Engine.Active().Reverse().Select(o => o.GetComponent<Collider2D>()).FirstOrDefault(c => c != null
                && Math.Abs(origin.x - c.transform.position.x) <= c.size.x / 2 && Math.Abs(origin.y - c.transform.position.y) <= c.size.y / 2);
            return new RaycastHit2D { collider = hit };
        }
    }

    public enum KeyCode
    {
        A
    }

    /// <summary>The host sets these for one frame; the frame clears them at its end.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static string keyDown;
        public static bool mouseDown, mouseUp;

        public static bool GetKeyDown(string name) => keyDown == name;

        public static bool GetKeyDown(KeyCode key) => keyDown == key.ToString().ToLowerInvariant();

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        internal static void Reset()
        {
            keyDown = null;
            mouseDown = mouseUp = false;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Nothing is drawn, so screen and world are the same plane.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    /// <summary>Kept in memory for the run of the program.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static bool quitRequested;

        /// <summary>There is no browser here, so the address is written out.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open " + url);
        }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Play writes the clip's name to the console, the stand-in for the speakers.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, playOnAwake, isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("Sound: " + clip?.name);
        }

        public void Pause()
        {
            isPlaying = false;
        }

        private void Awake()
        {
            if (playOnAwake)
            {
                Play();
            }
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Sprite : Object
    {
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}
