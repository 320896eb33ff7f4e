// Stand-in of the engine's scene objects (Object, GameObject, Component, MonoBehaviour, Transform):
// a plain replacement written from the scripts' calls, not the engine itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object[] FindSceneObjectsOfType(Type type)
        {
            // Only components are searched, in creation order, so typeof(GameObject) gives an
            // empty array here, unlike Unity, which returns the scene's game objects.
            return GameObject.scene.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The live scene: every GameObject made since the last level load.
        /// </summary>
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            this.transform = AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>
        /// No Awake is sent here, unlike Unity, which calls a new script's Awake inside
        /// AddComponent; Player.Frame sends Start later.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            var found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    /// <summary>
    /// World position and rotation; a parent only groups its children and does not carry them along.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);

        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public int childCount { get { return children.Count; } }

        public Transform parent
        {
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void DetachChildren()
        {
            foreach (var child in children.ToArray())
                child.parent = null;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
