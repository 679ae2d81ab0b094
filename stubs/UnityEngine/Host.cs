// Stand-in for the Unity engine: not one of the engine's members, but what the host (example/ and
// the tests) calls to play the engine's part: run one frame, see the live objects, press a key for
// the next frame, and register the builder that makes the scene for a build index.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static Action<int> sceneBuilder;
        public static bool quit;
        internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        internal static int scene = -1;
        internal static int? sceneToLoad;
        internal static int frame;

        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            keys = pressed;
            pressed = new HashSet<KeyCode>();
            MonoBehaviour[] scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            // Unity runs Awake as soon as an active object is created; here Awake waits for the
            // start of the next frame and runs just before Start.
            foreach (MonoBehaviour script in scripts.Where(s => !s.awoken))
            {
                script.awoken = true;
                Run(script, "Awake");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.enabled && !s.started))
            {
                script.started = true;
                Run(script, "Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.started && s.enabled))
            {
                Run(script, "Update");
            }
            foreach (MonoBehaviour script in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray())
            {
                foreach (MonoBehaviour.Timer timer in script.timers.ToArray())
                {
                    if (timer.frame == frame || !script.timers.Contains(timer) || (timer.wait -= Time.deltaTime) > 0)
                    {
                        continue;
                    }
                    if (timer.routine == null || !Step(timer))
                    {
                        script.timers.Remove(timer);
                    }
                    if (timer.routine == null)
                    {
                        script.Fire(timer);
                    }
                }
            }
            foreach (GameObject o in destroyed)
            {
                Remove(o);
            }
            destroyed.Clear();
            if (sceneToLoad != null)
            {
                scene = sceneToLoad.Value;
                sceneToLoad = null;
                foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
                {
                    Remove(o);
                }
                sceneBuilder(scene);
            }
        }

        static void Run(MonoBehaviour script, string method)
        {
            MethodInfo m = script.Method(method);
            if (m != null && script.gameObject.activeInHierarchy && !script.Gone)
            {
                Call(() => m.Invoke(script, null));
            }
        }

        static void Remove(GameObject o)
        {
            o.Gone = true;
            objects.Remove(o);
            o.transform.parent?.children.Remove(o.transform);
            foreach (Transform child in o.transform.children.ToArray())
            {
                Remove(child.gameObject);
            }
        }

        internal static bool Step(MonoBehaviour.Timer timer)
        {
            bool more = false;
            Call(() => more = timer.routine.MoveNext());
            timer.wait = timer.routine.Current is WaitForSeconds w ? w.seconds : 0;
            timer.frame = frame;
            return more;
        }

        // A script's exception is logged and the frame goes on, as in the engine.
        internal static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException t ? t.InnerException : e);
            }
        }
    }
}
