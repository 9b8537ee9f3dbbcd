// Stand-in for the Unity engine: objects, the scene hierarchy and components, with only the members
// that src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name = "";
        internal bool destroyed;

        /// <summary>
        /// A destroyed object equals null, as in Unity.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the original's whole hierarchy with the serialized fields of each component;
        /// references into the hierarchy point at the copies. The copy joins the scene at once.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored in this stub, unlike Unity, which applies it to the
            // copy.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyObject(source, null, copies);
            foreach (var pair in copies)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
                    {
                        foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public
                            | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (!field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                            {
                                // Only arrays have their elements remapped here, so a List or a
                                // nested serializable class stays shared with the original. Unity
                                // instead serializes and copies them, remapping their references
                                // too.
                                field.SetValue(pair.Value, CopyValue(field.GetValue(from), copies));
                            }
                        }
                    }
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            Host.Join(copy, true);
            return (T)copies[original];
        }

        private static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name, false) { tag = source.tag, activeSelf = source.activeSelf };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            foreach (Component component in source.components)
            {
                copies[component] = copy.Add((Component)Activator.CreateInstance(component.GetType(), true));
            }
            foreach (Transform child in source.transform.children)
            {
                CopyObject(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object original && copies.TryGetValue(original, out Object copy))
            {
                return copy;
            }
            if (value is Array array)
            {
                var copied = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    copied.SetValue(CopyValue(array.GetValue(i), copies), i);
                }
                return copied;
            }
            return value;
        }

        /// <summary>
        /// The object leaves the scene at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here, and a component throws
            // InvalidCastException. Unity instead removes just that component.
            Host.Destroy((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool joinScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (joinScene)
            {
                Host.Join(this, false);
            }
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Setting the flag sends no OnEnable or OnDisable message in this stub, unlike Unity.
            activeSelf = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Add((Component)Activator.CreateInstance(typeof(T), true));
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Finds an active object of the scene by name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
    }

    /// <summary>
    /// Position only: no rotation or scale. localPosition is relative to the parent.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// Setting the parent keeps the world position, as in Unity.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
    }
}
