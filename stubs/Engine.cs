// Plain stand-in for Unity's engine (UnityEngine), written from what this project calls: the frame loop, time and coroutines.
// No physics simulation, rendering or sound output; the host runs the frames and reports contacts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> awaking = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;

        public static void RunFrame()
        {
            frame++;
            // Awake and OnEnable run here, on the first frame after AddComponent while the object
            // is active, unlike Unity, which calls them inside AddComponent.
            List<MonoBehaviour> waking = awaking.Where(behaviour => behaviour.gameObject.activeInHierarchy).ToList();
            foreach (MonoBehaviour behaviour in waking)
            {
                awaking.Remove(behaviour);
                Send(behaviour, "Awake");
                Send(behaviour, "OnEnable");
            }
            foreach (MonoBehaviour behaviour in waking)
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }

            // Each frame runs exactly one FixedUpdate and lasts a fixed 0.02 s scaled by
            // timeScale, unlike Unity, whose frames take real elapsed time and run zero or more
            // FixedUpdates.
            if (Time.timeScale > 0f)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Call("FixedUpdate");
            }
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Call("Update");

            Time.time += Time.deltaTime;
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.frame < frame && Time.time >= coroutine.until && !coroutine.Next())
                {
                    coroutines.Remove(coroutine);
                }
            }
            Input.EndFrame();

            string scene = SceneManager.sceneToLoad;
            if (scene != null)
            {
                foreach (GameObject obj in objects.Where(obj => !obj.kept && obj.transform.parent is null))
                {
                    obj.doomed = true;
                }
            }
            // Destroyed behaviours get OnDisable but never OnDestroy, unlike Unity, which calls
            // OnDestroy as well.
            foreach (GameObject obj in objects.Where(obj => obj.Doomed).ToList())
            {
                foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().Where(behaviour => behaviour.started))
                {
                    Send(behaviour, "OnDisable");
                }
                objects.Remove(obj);
                obj.destroyed = true;
                obj.components.ForEach(component => component.destroyed = true);
            }
            coroutines.RemoveAll(coroutine => coroutine.owner.destroyed);
            awaking.RemoveAll(behaviour => behaviour.destroyed);
            if (scene != null)
            {
                SceneManager.sceneToLoad = null;
                SceneManager.activeScene = scene;
                SceneManager.Loaded(scene);
            }
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour behaviour in objects.ToList().Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components.OfType<MonoBehaviour>()))
            {
                if (behaviour.started && behaviour.enabled)
                {
                    Send(behaviour, message);
                }
            }
        }

        internal static void Send(MonoBehaviour behaviour, string message, object value = null)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float time;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal int frame;
        internal float until;

        internal bool Next()
        {
            if (!body.MoveNext())
            {
                return false;
            }
            frame = Engine.frame;
            until = Time.time + (body.Current is WaitForSeconds wait ? wait.seconds : 0f);
            return true;
        }
    }
}
