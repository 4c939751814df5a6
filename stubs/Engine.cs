// Stand-in for the Unity player loop: the host's side of the engine stand-in. The host hands it the
// build list, steps its frames and holds keys; Unity would do this itself. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Call
        {
            public MonoBehaviour target;
            public string methodName;
            public double due;
        }

        // The objects of the loaded scene, in the order they were made.
        public static List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static List<(string name, Action build)> buildList = new List<(string name, Action build)>();
        internal static int loadedLevel = -1, nextLevel = -1;
        internal static KeyCode[] held = new KeyCode[0], heldBefore = new KeyCode[0];
        internal static double time;
        internal static readonly List<Call> invokes = new List<Call>();

        // The start of a run: the build list, then a first frame that loads scene 0.
        public static void Boot(params (string name, Action build)[] scenes)
        {
            buildList = new List<(string name, Action build)>(scenes);
            quit = false;
            time = 0;
            Time.timeScale = 1f;
            invokes.Clear();
            nextLevel = 0;
            Step(0f);
        }

        // One frame: the Invoke calls that are due, the scene load asked for since the last frame,
        // Awake and Start where due, then Update.
        public static void Step(float seconds, params KeyCode[] keys)
        {
            heldBefore = held;
            held = keys;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (Call call in invokes.ToArray())
                if (call.due <= time && invokes.Remove(call))
                    Send(call.target, call.methodName);
            if (nextLevel >= 0)
                Load();
            Awaken();
            foreach (Behaviour b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                    Send(b, "Update");
        }

        // Pending Invoke calls die with their scene.
        static void Load()
        {
            loadedLevel = nextLevel;
            nextLevel = -1;
            objects = new List<GameObject>();
            invokes.Clear();
            buildList[loadedLevel].build();
        }

        // All Awakes that are due run before any Start; objects that a Start activates follow.
        static void Awaken()
        {
            bool again = true;
            while (again)
            {
                again = false;
                List<Behaviour> due = Behaviours();
                foreach (Behaviour b in due)
                    if (!b.awoken && b.gameObject.activeInHierarchy)
                    {
                        b.awoken = again = true;
                        Send(b, "Awake");
                    }
                foreach (Behaviour b in due)
                    if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy)
                    {
                        b.started = again = true;
                        Send(b, "Start");
                    }
            }
        }

        static List<Behaviour> Behaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject o in objects.ToArray())
                if (o.activeInHierarchy)
                    foreach (Component c in o.components)
                        if (c is Behaviour)
                            list.Add((Behaviour)c);
            return list;
        }

        // Calls a method by name, private ones included; an exception is logged, as Unity does.
        internal static void Send(Component target, string methodName, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            ParameterInfo[] parameters = method == null ? null : method.GetParameters();
            if (parameters == null || parameters.Length != args.Length)
                return;
            for (int i = 0; i < args.Length; i++)
                if (!parameters[i].ParameterType.IsInstanceOfType(args[i]))
                    args[i] = Convert.ChangeType(args[i], parameters[i].ParameterType);
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }
}
