// Stand-in for the Unity engine, written from this project's calls: objects, components, transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// A copy of the object with copies of its components, which runs from the next step.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be copied here; a component passed in throws an
            // InvalidCastException, unlike Unity, which copies the component's object and returns
            // the copied component.
            GameObject copy = ((GameObject)(Object)original).Copy();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }

        /// <summary>
        /// Carried out at the end of the step.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroys.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            ((GameObject)obj).kept = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;
        bool active = true;

        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject gameObject => this;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>
        /// A RectTransform takes the place of the plain Transform.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.Live().FirstOrDefault(g => g.name == name);
        }

        /// <summary>
        /// Calls the named method, public or private, on every behaviour of the object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            // A method that no behaviour has is skipped silently, unlike Unity, whose SendMessage
            // by default logs an error when no receiver is found.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(b, methodName);
        }

        internal GameObject Copy()
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, active = active };
            copy.components.Clear();
            foreach (Component c in components)
            {
                Component k = c.Clone();
                k.gameObject = copy;
                copy.components.Add(k);
                if (k is Transform t)
                {
                    copy.transform = t;
                    t.parent = null;
                    // Children are dropped from the copy, unlike Unity, which copies the whole
                    // hierarchy.
                    t.children = new List<Transform>();
                }
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            return copy;
        }
    }

    public enum Space { World, Self }

    /// <summary>
    /// Position, scale and a rotation about z. A child keeps its offset from the parent, scaled by
    /// the parent's scale, so a negative x scale mirrors it.
    /// </summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Vector3 local;
        float angle;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get; internal set; }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = world;
        }

        public Vector3 position
        {
            // The parent's rotation is ignored, unlike Unity, where a child's offset turns with
            // its parent.
            get => parent == null ? local : parent.position + Vector3.Scale(local, parent.lossyScale);
            set
            {
                if (parent == null)
                {
                    local = value;
                    return;
                }
                Vector3 s = parent.lossyScale, d = value - parent.position;
                local = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => new Quaternion { angle = angle };
            set => angle = value.angle;
        }

        public Vector3 right
        {
            get => Turn(new Vector3(1, 0, 0));
            set => angle = (float)(Math.Atan2(value.y, value.x) * 180 / Math.PI);
        }

        public Vector3 up => Turn(new Vector3(0, 1, 0));

        public void Rotate(Vector3 axis, float degrees)
        {
            // Only the z part of the axis counts, unlike Unity, which rotates about any axis.
            angle += degrees * axis.z;
        }

        /// <summary>
        /// Along the object's own axes: turned by its rotation, not scaled.
        /// </summary>
        public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
        {
            Vector3 v = new Vector3(x, y, z);
            position += relativeTo == Space.World ? v : Turn(v);
        }

        Vector3 Turn(Vector3 v)
        {
            double r = angle * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }
}
