// Stand-in for the Unity player loop: the scene, Awake/OnEnable/Start/Update, Invoke and
// coroutines on game time, messages by method name, Time and touch Input. Host's public
// members are the calls that the example and the tests make to play the engine's part.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public float due;
            public string method;
            public IEnumerator routine;
        }

        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Timer> timers = new List<Timer>();
        static List<string[]> messages = new List<string[]>();

        /// <summary>
        /// The touches of the next frame; Step clears them.
        /// </summary>
        public static Touch[] touches = new Touch[0];

        /// <summary>
        /// A GameObject kept out of the scene, to be cloned by Instantiate.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        /// <summary>
        /// One frame: game time moves by seconds times Time.timeScale, then queued messages,
        /// Start, Update, and the Invokes and coroutines that are due.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (string[] message in messages.ToArray())
            {
                messages.Remove(message);
                GameObject target = GameObject.Find(message[0]);
                if (target != null)
                {
                    target.SendMessage(message[1], message[2]);
                }
            }
            List<MonoBehaviour> live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
            foreach (MonoBehaviour behaviour in live.Where(b => b.gameObject.activeInHierarchy))
            {
                Call(behaviour, "Update", null);
            }
            foreach (Timer timer in timers.Where(t => t.due <= Time.time).ToList())
            {
                if (timers.Remove(timer))
                {
                    if (timer.routine != null)
                    {
                        Resume(timer.owner, timer.routine);
                    }
                    else
                    {
                        Call(timer.owner, timer.method, null);
                    }
                }
            }
            touches = new Touch[0];
        }

        public static void Run(float seconds, float frame = 0.02f)
        {
            for (float t = 0; t < seconds; t += frame)
            {
                Step(frame);
            }
        }

        /// <summary>
        /// Empties the scene and the timers, and sets time and PlayerPrefs back to the start.
        /// </summary>
        public static void Reset()
        {
            scene.Clear();
            timers.Clear();
            messages.Clear();
            touches = new Touch[0];
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// The Android side's UnitySendMessage: delivered at the start of the next frame.
        /// </summary>
        internal static void UnitySendMessage(string objectName, string methodName, string message)
        {
            messages.Add(new[] { objectName, methodName, message });
        }

        internal static object Call(MonoBehaviour target, string methodName, object value)
        {
            for (System.Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    try
                    {
                        return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
                    }
                    catch (TargetInvocationException e)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException);
                    }
                }
            }
            return null;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                timers.Add(new Timer { owner = owner, due = Time.time + (wait == null ? 0 : wait.seconds), routine = routine });
            }
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (behaviour == null)
            {
                return;
            }
            if (!behaviour.awake)
            {
                behaviour.awake = true;
                Call(behaviour, "Awake", null);
            }
            Call(behaviour, "OnEnable", null);
        }

        internal static void Activated(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                foreach (Component component in go.components.ToArray())
                {
                    Enable(component as MonoBehaviour);
                }
            }
            else
            {
                // Switching an object off only drops its Invoke and coroutine timers and calls no
                // OnDisable, unlike Unity, which calls OnDisable on each of its behaviours.
                timers.RemoveAll(t => t.owner.gameObject == go);
            }
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name + (parent == null ? "(Clone)" : ""), false);
            copy.activeSelf = source.activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            // For a source that has a parent, the top copy has none, so it takes the source's
            // local position as its world position, unlike Unity, which keeps the world position.
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.SetParent(parent);
            foreach (Component component in source.components.Skip(1))
            {
                // MemberwiseClone copies every field, private ones too, and leaves arrays, lists
                // and object references shared with the source, unlike Unity's Instantiate, which
                // copies only serialized fields, gives the copy its own arrays and lists, and
                // points references inside the copied hierarchy at the new objects.
                Component clone = component.Copy();
                clone.gameObject = copy;
                MonoBehaviour behaviour = clone as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.awake = behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            foreach (Transform child in source.transform.children)
            {
                Clone(child.gameObject, copy.transform);
            }
            return copy;
        }

        internal static void Register(GameObject go)
        {
            List<GameObject> tree = go.Tree();
            foreach (GameObject g in tree)
            {
                g.inScene = true;
                scene.Add(g);
            }
            foreach (GameObject g in tree.Where(g => g.activeInHierarchy))
            {
                Activated(g);
            }
        }

        internal static void Remove(GameObject go)
        {
            go.transform.SetParent(null);
            foreach (GameObject g in go.Tree())
            {
                g.inScene = false;
                scene.Remove(g);
                timers.RemoveAll(t => t.owner.gameObject == g);
            }
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum TouchPhase
    {
        Began,
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount
        {
            get { return Host.touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return Host.touches[index];
        }
    }
}
