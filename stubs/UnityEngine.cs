// Stand-in for the Unity engine, which cannot run here: the objects, components, time, scenes,
// preferences, input, animation and navigation that the game's scripts call, in Unity's namespaces.
// It is not Unity's code; the frame loop that drives it is in Engine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Unity objects test false when missing, as in if (GetComponent<NavMeshAgent>()).
        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        // Only active objects of the loaded scene are seen.
        public static T FindObjectOfType<T>()
        {
            foreach (GameObject o in Engine.objects)
            {
                T found = o.GetComponent<T>();
                if (found != null && o.activeInHierarchy)
                    return found;
            }
            return default(T);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        // A new object joins the scene being built or played.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        // An object under an inactive parent is inactive too.
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        // Calls the named method on every script of an active object, with the value when given.
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour)
                    Engine.Send(c, methodName, value == null ? new object[0] : new object[] { value });
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        // Calls the named method after that many seconds of scaled time.
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Call { target = this, methodName = methodName, due = Engine.time + time });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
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

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta)
                return target;
            float k = maxDistanceDelta / distance;
            return new Vector3(current.x + (target.x - current.x) * k, current.y + (target.y - current.y) * k, current.z + (target.z - current.z) * k);
        }
    }

    public static class Time
    {
        // Static, so it survives scene loads.
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // The maximum is excluded.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        // True for a key the host holds this frame.
        public static bool GetKey(KeyCode key)
        {
            return Array.IndexOf(Engine.held, key) >= 0;
        }

        // True on the frame the host starts holding a key.
        public static bool GetKeyDown(KeyCode key)
        {
            return GetKey(key) && Array.IndexOf(Engine.heldBefore, key) < 0;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.loadedLevel; } }

        public static string loadedLevelName { get { return Engine.buildList[Engine.loadedLevel].name; } }

        public static void LoadLevel(int index)
        {
            Engine.nextLevel = index;
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        // No browser or store here: the URL is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL " + url);
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public enum QueueMode
    {
        CompleteOthers
    }

    // Records the clip that plays and those queued after it; clips have no length here.
    public class Animation : Behaviour
    {
        public string playing;
        public readonly List<string> queued = new List<string>();

        public void Play(string animation)
        {
            playing = animation;
        }

        public void PlayQueued(string animation, QueueMode queue)
        {
            queued.Add(animation);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.AI
{
    // No navmesh: an enabled agent moves its transform straight toward its destination.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        bool hasPath;

        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        void Update()
        {
            if (hasPath)
                transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is replaced before the next frame's Awake.
        public static void LoadScene(string sceneName)
        {
            Engine.nextLevel = Engine.buildList.FindIndex(scene => scene.name == sceneName);
        }
    }
}
