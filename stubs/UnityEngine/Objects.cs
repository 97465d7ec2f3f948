// A plain stand-in for the Unity engine, not the engine: objects, components and the scene that
// holds them, with only the members that src/ and example/ call. Messages (Awake, Start, Update,
// LateUpdate, SendMessage) are called by name through reflection, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        static bool Alive(Object o) => o is not null && !o.destroyed;

        // As in Unity, a destroyed object counts as null.
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => !(Alive(a) || Alive(b)) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Unity's Instantiate also accepts a component and returns the copied component. This stub
        /// casts to GameObject, so any other original throws.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)((GameObject)(Object)original).Copy();

        /// <summary>
        /// Unity also accepts a component here and keeps its game object. This stub's cast throws
        /// for anything but a GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keptOnLoad = true;

        /// <summary>Active objects of the scene, or their components, of type T.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        /// <summary>The objects of the loaded level, in the order they were made.</summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        public string tag;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf && scene.Contains(this)) {
                component.Wake();
            }
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && scene.Contains(this)) {
                components.ForEach(c => c.Wake());
            }
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);

        /// <summary>
        /// With no receiver, Unity's SendMessage logs an error by default. This stub does nothing.
        /// </summary>
        public void SendMessage(string methodName) => components.ToList().ForEach(c => c.Send(methodName));

        /// <summary>Instantiate's copy: fields of the copied components that pointed at this object
        /// or its components point at the copies.</summary>
        internal GameObject Copy()
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            var copies = new Dictionary<Object, Object> { [this] = copy, [transform] = copy.transform };
            foreach (var component in components) {
                var clone = component.Clone(copy);
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (var clone in copy.components) {
                foreach (var field in clone.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                    if (field.GetValue(clone) is Object value && copies.TryGetValue(value, out var replacement)) {
                        field.SetValue(clone, replacement);
                    }
                }
            }
            copy.SetActive(activeSelf);
            return copy;
        }

        internal void Destroy()
        {
            destroyed = transform.destroyed = true;
            components.ForEach(c => c.destroyed = true);
            scene.Remove(this);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

        internal void Wake()
        {
            if (!awoken) {
                awoken = true;
                Send("Awake");
            }
        }

        internal Component Clone(GameObject owner)
        {
            var clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            clone.awoken = clone.started = false;
            return clone;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0f, 0f, 0f);

        public Vector3 eulerAngles {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// No physics runs, so setting velocity never moves the body, unlike Unity.
        /// </summary>
        public Vector3 velocity;
        public bool freezeRotation;
    }

    public class Camera : Component
    {
        public float fieldOfView;
    }

    /// <summary>No physics: the host sets the ground hit that GetGroundHit reports.</summary>
    public class WheelCollider : Component
    {
        public WheelFrictionCurve sidewaysFriction;
        public WheelHit groundHit;

        /// <summary>
        /// Unity returns false when the wheel is not touching the ground. This stub always returns
        /// true.
        /// </summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = groundHit;
            return true;
        }
    }

    public struct WheelFrictionCurve
    {
        public float stiffness;
        public float asymptoteValue;
    }

    public struct WheelHit
    {
        public float sidewaysSlip;
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}
