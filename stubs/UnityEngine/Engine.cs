// Stand-in for the Unity engine: the engine's own part, driven by a host program. It sets serialized fields,
// loads the scenes that the host registers, runs frames with the keys held, and reports trigger touches.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int Persistent = -1;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> awaiting = new List<Component>();
        internal static readonly List<Object> pending = new List<Object>();
        internal static HashSet<string> keys = new HashSet<string>(), lastKeys = keys;
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly List<(GameObject trigger, Collider other)> touches = new List<(GameObject, Collider)>();
        private static readonly HashSet<string> reported = new HashSet<string>();
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static int ActiveScene { get; private set; }
        public static bool QuitRequested { get; set; }

        public static void SetField(object target, string field, object value)
        {
            target.GetType().GetField(field, Members).SetValue(target, value);
        }

        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        internal static void Load(int index)
        {
            // Loading here happens at once inside the call, whereas Unity's SceneManager.LoadScene
            // completes the load in the next frame.
            objects.Where(g => g.sceneHandle != Persistent).ToList().ForEach(Remove);
            ActiveScene = index;
            reported.Clear();
            if (scenes.TryGetValue(index, out Action build))
                build();
            else
                Console.WriteLine($"Scene {index} is not in this build: an empty scene is loaded");
        }

        public static void Frame(params string[] held)
        {
            Flush();
            lastKeys = keys;
            keys = new HashSet<string>(held);
            List<Component> fresh = awaiting.ToList();
            awaiting.Clear();
            fresh.ForEach(c => Call(c, "Awake"));
            fresh.ForEach(c => Call(c, "Start"));
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                body.Step();
            touches.RemoveAll(t => t.trigger.destroyed || t.other.destroyed);
            // This stub never sends OnTriggerEnter, and it sends OnTriggerStay only to the
            // trigger's components. Unity sends OnTriggerEnter first and reaches both objects.
            foreach ((GameObject trigger, Collider other) in touches.ToList())
                trigger.components.ToList().ForEach(c => Call(c, "OnTriggerStay", other));
            foreach (Behaviour behaviour in Object.FindObjectsOfType<Behaviour>())
                if (behaviour.enabled)
                    Call(behaviour, "Update");
            Flush();
        }

        public static void Touch(GameObject trigger, Collider other)
        {
            if (!touches.Contains((trigger, other)))
                touches.Add((trigger, other));
        }

        public static void Leave(GameObject trigger, Collider other)
        {
            if (touches.Remove((trigger, other)))
                trigger.components.ToList().ForEach(c => Call(c, "OnTriggerExit", other));
        }

        internal static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
                g.components.Clear();
            }
        }

        private static void Flush()
        {
            pending.ForEach(Remove);
            pending.Clear();
        }

        // As Unity's player does, an exception from a script is reported (once a scene here) and the frame goes on.
        private static void Call(Component component, string callback, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(callback, Members);
            if (method == null || component.destroyed)
                return;
            try
            {
                method.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                string error = $"{component.GetType().Name}.{callback}: {e.InnerException.GetType().Name}: {e.InnerException.Message}";
                if (reported.Add(error))
                    Console.Error.WriteLine(error);
            }
        }
    }
}
