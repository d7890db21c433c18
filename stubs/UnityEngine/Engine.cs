// A plain stand-in for the Unity engine, written from what the game's scripts call: objects,
// components, their lifecycle, coroutines, scenes and frames. Nothing is drawn or simulated; the
// host (example/) drives it through the Engine class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, which destroys at the end of the frame and then calls OnDestroy, this stub
        /// disables and removes the object at once and sends no OnDestroy.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.Sleep(obj);
            Engine.Unlist(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }

        /// <summary>
        /// Given a parent, the copy keeps the original's world position here, while Unity by
        /// default places it at the original's local position relative to the parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            GameObject copy = Engine.Copy(original, parent, original.name + "(Clone)");
            if (copy.activeInHierarchy)
            {
                Engine.Wake(copy, true);
            }
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.Active().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool live;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            live = true;
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!live || Engine.loading)
            {
                return;
            }
            if (value && activeInHierarchy)
            {
                Engine.Wake(this, true);
            }
            if (!value && was)
            {
                Engine.Sleep(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (live && !Engine.loading && activeInHierarchy)
            {
                Engine.Wake(this, false);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are searched too; Unity's default searches only active objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                if (found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public bool CompareTag(string value) => tag == value;

        /// <summary>
        /// A name containing '/' is matched as a whole here, while Unity treats it as a path.
        /// </summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// Any tag is accepted here; Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, on, started;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public new string name => gameObject.name;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public bool CompareTag(string value) => gameObject.CompareTag(value);

        internal Component Clone(GameObject owner)
        {
            // MemberwiseClone copies fields as they are, so references to objects inside the
            // original tree still point at the original, unlike Unity, which redirects them to the
            // copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.on = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }

    /// <summary>Position and a z angle, both kept relative to the parent.</summary>
    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        private Vector3 localPosition;
        private float localAngle;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 keep = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = keep;
            }
        }

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Turn(localPosition, parent.angle);
            set => localPosition = parent == null ? value : Turn(value - parent.position, -parent.angle);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, angle);
            set => angle = value.eulerAngles.z;
        }

        public Vector3 up
        {
            set => angle = (float)(Math.Atan2(-value.x, value.y) * 180 / Math.PI);
        }

        /// <summary>
        /// x and y are ignored here.
        /// </summary>
        public void Rotate(float x, float y, float z)
        {
            localAngle += z;
        }

        private float angle
        {
            get => localAngle + (parent?.angle ?? 0);
            set => localAngle = value - (parent?.angle ?? 0);
        }

        private static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// What the host calls: load a scene, run a frame, make two objects touch, mark a prefab, and
    /// reset everything.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, double until)> coroutines = new();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        private static GameObject pressed;
        private static double now;

        public static void Reset()
        {
            objects.ForEach(o => o.kept = false);
            Unload();
            coroutines.Clear();
            SceneManager.Reset();
            Input.Reset();
            Input.mousePosition = default;
            PlayerPrefs.DeleteAll();
            now = Time.deltaTime = 0;
            pressed = null;
            AudioListener.volume = 1;
            Physics2D.gravity = new Vector2(0, -9.81f);
            Application.quitRequested = false;
        }

        /// <summary>Builds the scene at once: its objects first, then Awake and OnEnable object by object.</summary>
        public static void Load(int index)
        {
            Unload();
            SceneManager.Open(index);
            int first = objects.Count;
            loading = true;
            SceneManager.buildList[index].create();
            loading = false;
            foreach (GameObject o in objects.Skip(first).ToList())
            {
                Wake(o, false);
            }
        }

        /// <summary>Runs one frame; tells whether it ended by loading a scene.</summary>
        public static bool Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            foreach (Component c in Running())
            {
                if (c.on && !c.started)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            }
            if (Input.mouseDown)
            {
                pressed = Physics2D.Raycast(Input.mousePosition, Vector2.zero, 0).collider?.gameObject;
                SendAll(pressed, "OnMouseDown");
            }
            if (Input.mouseUp && pressed != null)
            {
                SendAll(pressed, "OnMouseUp");
                pressed = null;
            }
            // Exactly one FixedUpdate runs per frame here, whatever the frame time; Unity runs as
            // many fixed steps as the elapsed time needs, zero or several.
            foreach (string method in new[] { "FixedUpdate", "Update" })
            {
                foreach (Component c in Running())
                {
                    // The enabled flag is never checked here, so a disabled script still gets
                    // Start and Update, which Unity skips.
                    if (c.on && c.started)
                    {
                        Send(c, method);
                    }
                }
            }
            foreach (var co in coroutines.ToList())
            {
                if (now + 1e-6 >= co.until && coroutines.Remove(co))
                {
                    Resume(co.owner, co.routine);
                }
            }
            Input.Reset();
            if (SceneManager.pending < 0)
            {
                return false;
            }
            Load(SceneManager.pending);
            return true;
        }

        /// <summary>Two objects touch: a trigger on either side gives trigger calls, else collision calls.</summary>
        public static void Touch(GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            // No Rigidbody2D is needed here, unlike Unity, which sends these calls only when one
            // side has a Rigidbody.
            if (ca != null && cb != null && (ca.isTrigger || cb.isTrigger))
            {
                SendAll(a, "OnTriggerEnter2D", cb);
                SendAll(b, "OnTriggerEnter2D", ca);
            }
            else if (ca != null && cb != null)
            {
                SendAll(a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
                SendAll(b, "OnCollisionEnter2D", new Collision2D { gameObject = a });
            }
            else if (a.GetComponent<Collider>() != null && b.GetComponent<Collider>() != null)
            {
                SendAll(a, "OnCollisionEnter", new Collision { collider = b.GetComponent<Collider>() });
                SendAll(b, "OnCollisionEnter", new Collision { collider = a.GetComponent<Collider>() });
            }
        }

        /// <summary>Takes an object tree out of the scene, so it serves only as an original to copy.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            Unlist(prefab);
        }

        /// <summary>The live objects that are active, in the order they were made.</summary>
        public static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy).ToList();

        private static List<Component> Running() => Active().SelectMany(o => o.components).ToList();

        internal static GameObject Copy(GameObject original, Transform parent, string name)
        {
            GameObject copy = new GameObject(name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.components.AddRange(original.components.Select(c => c.Clone(copy)));
            foreach (Transform child in original.transform)
            {
                Copy(child.gameObject, copy.transform, child.name);
            }
            return copy;
        }

        internal static void Wake(GameObject o, bool deep)
        {
            foreach (Component c in o.components.ToList())
            {
                if (!o.live || !o.activeInHierarchy)
                {
                    return;
                }
                if (!c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
                if (!c.on)
                {
                    c.on = true;
                    Send(c, "OnEnable");
                }
            }
            foreach (Transform child in o.transform)
            {
                if (deep)
                {
                    Wake(child.gameObject, true);
                }
            }
        }

        internal static void Sleep(GameObject o)
        {
            foreach (Component c in o.components.Where(c => c.on).ToList())
            {
                c.on = false;
                coroutines.RemoveAll(co => co.owner == c);
                Send(c, "OnDisable");
            }
            foreach (Transform child in o.transform)
            {
                Sleep(child.gameObject);
            }
        }

        internal static void Unlist(GameObject o)
        {
            o.live = false;
            objects.Remove(o);
            foreach (Transform child in o.transform)
            {
                Unlist(child.gameObject);
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // A yield of null or of anything but WaitForSeconds resumes at the next coroutine
                // pass, which can be in the same frame, and a yielded IEnumerator is not run as a
                // nested routine as Unity runs it.
                coroutines.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        private static void Unload()
        {
            foreach (GameObject o in objects.Where(o => !Root(o).kept).ToList())
            {
                if (o.transform.parent == null)
                {
                    Sleep(o);
                    Unlist(o);
                }
            }
        }

        private static GameObject Root(GameObject o) => o.transform.parent == null ? o : Root(o.transform.parent.gameObject);

        private static void SendAll(GameObject o, string method, params object[] args)
        {
            foreach (Component c in o?.components.ToList() ?? new List<Component>())
            {
                Send(c, method, args);
            }
        }

        /// <summary>Calls a script's method by name, as Unity calls Awake, Update and the rest.</summary>
        private static void Send(Component c, string method, params object[] args)
        {
            if (!methods.TryGetValue((c.GetType(), method), out MethodInfo info))
            {
                info = methods[(c.GetType(), method)] = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            info?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
