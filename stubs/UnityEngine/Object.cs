// Stand-in for the Unity engine's scene objects (Object, GameObject, Component, Transform,
// MonoBehaviour): only the members the game's scripts call. Host.cs runs their lifecycle.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = Host.Clone(source, null);
            Host.Register(copy);
            if (original is GameObject)
            {
                return copy;
            }
            return copy.components[source.components.IndexOf((Component)original)];
        }

        /// <summary>
        /// The scripts destroy only GameObjects.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Removal is immediate and calls no OnDisable or OnDestroy, unlike Unity, which calls
            // them and removes the object at the end of the frame. A Component argument makes the
            // cast throw, where Unity would remove that component.
            Host.Remove((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Host.timers.Add(new Host.Timer { owner = this, due = Time.time + time, method = methodName });
        }

        public void StartCoroutine(string methodName)
        {
            Host.Resume(this, (System.Collections.IEnumerator)Host.Call(this, methodName, null));
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // The world position is the parent's position plus localPosition, ignoring the
            // parent's rotation and scale, which Unity applies.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position, as in Unity.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                SetParent(value);
                position = world;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        internal void SetParent(Transform value)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = value;
            if (value != null)
            {
                value.children.Add(this);
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inScene;
        public bool activeSelf = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        /// <summary>
        /// A new GameObject is part of the scene, as in Unity; Host.Prefab makes one that is not.
        /// </summary>
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (scene)
            {
                Host.Register(this);
            }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active
        {
            get { return activeInHierarchy; }
        }

        public static GameObject Find(string name)
        {
            return Host.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (inScene && activeInHierarchy)
            {
                Host.Enable(component as MonoBehaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            SetActive(value, false);
        }

        public void SetActiveRecursively(bool state)
        {
            SetActive(state, true);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                // A method that no behaviour has is skipped silently, unlike Unity's default
                // SendMessage, which logs an error when nothing receives it.
                Host.Call(behaviour, methodName, value);
            }
        }

        internal List<GameObject> Tree()
        {
            List<GameObject> tree = new List<GameObject> { this };
            foreach (Transform child in transform.children)
            {
                tree.AddRange(child.gameObject.Tree());
            }
            return tree;
        }

        void SetActive(bool value, bool recursive)
        {
            List<GameObject> tree = Tree();
            bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
            foreach (GameObject g in recursive ? tree : tree.Take(1))
            {
                g.activeSelf = value;
            }
            for (int i = 0; i < tree.Count; i++)
            {
                if (inScene && before[i] != tree[i].activeInHierarchy)
                {
                    Host.Activated(tree[i]);
                }
            }
        }
    }
}
