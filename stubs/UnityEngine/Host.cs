// Stand-in for the game engine, which is not part of this project: its player loop (frames, contacts,
// coroutines, destroys, scene loads) and the host members that example/ and tests/ use to play the
// engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            public IEnumerator body;
            public double until;
            public int frame;
        }

        const float FrameLength = 1 / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        internal static string sceneName;
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(Object target, double due)> doomed = new List<(Object, double)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int? nextScene;
        static double time;
        static int frame;

        /// <summary>Axis values that Input.GetAxis returns, by axis name.</summary>
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        /// <summary>Every PlayOneShot since the last Reset: the source, the clip's name and the volume.</summary>
        public static readonly List<(AudioSource source, string clip, float volume)> Sounds = new List<(AudioSource, string, float)>();
        public static bool HasQuit { get; internal set; }

        /// <summary>Adds a scene at the next build index; build makes its objects.</summary>
        public static void Register(string name, Action build) => scenes.Add((name, build));

        public static void Load(string name) => LoadNow(scenes.FindIndex(s => s.name == name));

        /// <summary>An object kept out of the scene, to be instantiated: never updated, found or touched.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        public static void Frames(int count, params KeyCode[] keys)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(keys);
            }
        }

        public static void Frame(params KeyCode[] keys)
        {
            held.Clear();
            held.UnionWith(keys);
            Time.deltaTime = FrameLength * Time.timeScale;
            time += Time.deltaTime;
            frame++;
            foreach (Component c in Running().Where(c => !c.started))
            {
                c.started = true;
                if (Send(c, "Start") is IEnumerator routine)
                {
                    ((MonoBehaviour)c).StartCoroutine(routine);
                }
            }
            Contacts();
            // Each frame runs Start, contacts, Update, coroutines and due destroys, in that order;
            // unlike Unity, FixedUpdate, LateUpdate, OnEnable and OnDisable are never sent.
            foreach (Component c in Running().Where(c => c.started))
            {
                Send(c, "Update");
            }
            foreach (MonoBehaviour m in objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if (!m.gameObject.activeInHierarchy)
                {
                    m.routines.Clear();
                }
                foreach (Routine r in m.routines.ToList())
                {
                    if (m.routines.Contains(r) && r.frame < frame && time + 1e-6 >= r.until)
                    {
                        Step(m, r);
                    }
                }
            }
            for (int i; (i = doomed.FindIndex(d => d.due <= time + 1e-6)) >= 0;)
            {
                Object target = doomed[i].target;
                doomed.RemoveAt(i);
                DestroyNow(target);
            }
            if (nextScene is int next)
            {
                LoadNow(next);
            }
            heldBefore.Clear();
            heldBefore.UnionWith(held);
        }

        /// <summary>Starts afresh: no objects or scenes, timeScale 1, nothing held, nothing played.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            scenes.Clear();
            doomed.Clear();
            touching.Clear();
            ignored.Clear();
            held.Clear();
            heldBefore.Clear();
            Axes.Clear();
            Sounds.Clear();
            nextScene = null;
            sceneName = null;
            time = 0;
            frame = 0;
            Time.timeScale = 1;
            Cursor.visible = true;
            HasQuit = false;
        }

        internal static void Log(object message) => Console.Error.WriteLine(message);

        // A script's exception is written to the log, with the line that threw, and the frame goes on.
        static void Fail(Exception e) => Log(string.Join("\n", e.ToString().Split('\n').Take(2)));

        internal static List<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

        static List<Component> Running()
            => Live().SelectMany(g => g.components).Where(c => !(c is Behaviour b) || b.enabled).ToList();

        internal static IEnumerable<GameObject> Tree(GameObject g)
            => new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));

        // Messages are found by name on the class and its bases, public or private, with no parameter or one.
        internal static object Send(Component c, string message, object arg = null)
        {
            if (!messages.TryGetValue((c.GetType(), message), out MethodInfo m))
            {
                for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
                }
                messages[(c.GetType(), message)] = m;
            }
            try
            {
                return m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (Exception e)
            {
                Fail(e.InnerException ?? e);
                return null;
            }
        }

        internal static void Wake(Component c)
        {
            if (!c.awake)
            {
                c.awake = true;
                Send(c, "Awake");
            }
        }

        internal static void Wake(GameObject g)
        {
            foreach (GameObject o in Tree(g).Where(o => o.activeInHierarchy).ToList())
            {
                o.components.ToList().ForEach(Wake);
            }
        }

        // As the engine's serializer does, public array and List fields start empty.
        internal static void Serialize(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = f.FieldType;
                if (f.GetValue(c) == null && (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    f.SetValue(c, type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type));
                }
            }
        }

        internal static void Step(MonoBehaviour owner, Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Fail(e);
                more = false;
            }
            if (!more)
            {
                owner.routines.Remove(r);
                return;
            }
            // Any yielded value other than WaitForSeconds resumes in the next frame, including an
            // IEnumerator, which Unity would first run to its end.
            r.until = time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            r.frame = frame;
        }

        // Copies the object with its children; public fields are copied, pointing into the copy where they
        // pointed into the original.
        internal static T Clone<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original as GameObject ?? (original as Component).gameObject, map);
            foreach (var (from, to) in map)
            {
                if (from is Component c && !(c is Transform))
                {
                    // Only public fields are carried over, and a field holding a plain class
                    // instance stays shared with the original, whereas Unity's serializer gives
                    // the copy its own instance of a serializable class.
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    {
                        f.SetValue(to, Remap(f.GetValue(c), map));
                    }
                }
            }
            copy.transform.local = position;
            copy.transform.rotation = rotation;
            Wake(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject g, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name) { activeSelf = g.activeSelf };
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.local = g.transform.local;
            copy.transform.rotation = g.transform.rotation;
            foreach (Component c in g.components.Where(c => !(c is Transform)))
            {
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (Transform child in g.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }

        internal static void Destroy(Object target, float delay) => doomed.Add((target, time + delay));

        static void DestroyNow(Object target)
        {
            if (!target)
            {
                return;
            }
            target.destroyed = true;
            if (target is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c.awake)
                {
                    Send(c, "OnDestroy");
                }
                return;
            }
            var g = (GameObject)target;
            foreach (Component component in g.components)
            {
                component.destroyed = true;
                if (component.awake)
                {
                    Send(component, "OnDestroy");
                }
            }
            g.transform.children.ToList().ForEach(child => DestroyNow(child.gameObject));
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
        }

        internal static void Request(object scene)
        {
            int index = scene is string name ? scenes.FindIndex(s => s.name == name) : (int)scene;
            if (index < 0 || index >= scenes.Count)
            {
                Log("Scene " + scene + " is not in the build");
                return;
            }
            nextScene = index;
        }

        static void LoadNow(int index)
        {
            nextScene = null;
            foreach (GameObject g in objects.Where(g => !g.transform.parent && !g.kept).ToList())
            {
                DestroyNow(g);
            }
            sceneName = scenes[index].name;
            scenes[index].build();
        }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) => a.id < b.id ? (a, b) : (b, a);

        internal static void Ignore(Collider2D a, Collider2D b) => ignored.Add(Pair(a, b));

        // A pair touches while the boxes overlap, one side has a Rigidbody2D and they are not ignored.
        static void Contacts()
        {
            // Boxes are axis-aligned at the transform's position with their size alone; a
            // rotation, which Unity applies to a box, is ignored here.
            List<BoxCollider2D> boxes = Live().SelectMany(g => g.components).OfType<BoxCollider2D>().Where(b => b.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    if (a.gameObject != b.gameObject && Math.Abs(d.x) < (a.size.x + b.size.x) / 2
                        && Math.Abs(d.y) < (a.size.y + b.size.y) / 2
                        && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && !ignored.Contains(Pair(a, b)))
                    {
                        now.Add(Pair(a, b));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching).ToList())
            {
                Touch(a, b, "Enter");
            }
            foreach (var (a, b) in touching.Except(now).ToList())
            {
                Touch(a, b, "Exit");
            }
            touching = now;
        }

        static void Touch(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (self.gameObject.activeInHierarchy)
                {
                    object arg = trigger ? other : new Collision2D { gameObject = other.gameObject };
                    foreach (Component c in self.gameObject.components.ToList())
                    {
                        Send(c, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
                    }
                }
            }
        }
    }
}
