// Stand-in for the game engine, which is not part of this project: objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        internal bool destroyed;

        public string name { get; set; }

        // A destroyed object equals null and is false.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a is null || b is null ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => id;
        public override string ToString() => name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Host.Clone(original, position, rotation);
        public static void Destroy(Object obj, float t = 0) => Host.Destroy(obj, t);
        /// <summary>
        /// A Component target throws an InvalidCastException here, whereas Unity accepts a
        /// component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
        public static T[] FindObjectsOfType<T>() where T : Object
            => Host.Live().SelectMany(g => g.components).OfType<T>().ToArray();
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, kept;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = Attach(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        // A prefab is never active: it is kept out of the scene.
        public bool activeInHierarchy
            => !destroyed && activeSelf && (transform.parent ? transform.parent.gameObject.activeInHierarchy : !prefab);

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            Host.Serialize(component);
            if (activeInHierarchy)
            {
                Host.Wake(component);
            }
            return component;
        }

        /// <summary>
        /// Activating sends Awake to components not yet woken but no OnEnable, and deactivating
        /// sends no OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Host.Wake(this);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>()
            => Host.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        internal bool awake, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInParent<T>()
        {
            var found = new List<T>();
            for (Transform t = transform; t; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    found.AddRange(t.gameObject.components.OfType<T>());
                }
            }
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Host.Routine> routines = new List<Host.Routine>();

        /// <summary>
        /// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Host.Routine { body = routine };
            routines.Add(r);
            Host.Step(this, r);
        }

        public void StopAllCoroutines() => routines.Clear();
    }

    public class Transform : Component
    {
        internal Vector3 local;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Quaternion rotation { get; set; }

        // A child keeps its offset from its parent, so moving the parent carries it.
        public Vector3 position
        {
            // Offsets only add up: a parent's rotation does not turn or move its children, unlike
            // Unity.
            get => parent ? parent.position + local : local;
            set => local = parent ? value - parent.position : value;
        }

        float Radians => rotation.angle * MathF.PI / 180;
        public Vector3 up => new Vector3(-MathF.Sin(Radians), MathF.Cos(Radians), 0);
        public Vector3 right => new Vector3(MathF.Cos(Radians), MathF.Sin(Radians), 0);

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }
    }
}
