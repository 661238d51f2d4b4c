// Part of the stand-in for the Unity engine, but not Unity's own API: the frame loop that the engine
// runs by itself, here driven by the host one frame at a time.
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Where the mouse is, in screen pixels, and whether its button is held; read at the next frame.</summary>
        public static Vector3 MousePosition;
        public static bool MouseHeld;

        /// <summary>Forgets every object and starts time and input anew, as loading a scene would.</summary>
        public static void Reset()
        {
            GameObject.All.Clear();
            Time.time = 0f;
            MouseHeld = false;
            Input.NextFrame(MousePosition, false);
            SceneManager.LoadedScene = null;
        }

        /// <summary>Moves time on, then calls Awake, Start and Update as Unity does.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame(MousePosition, MouseHeld);
            var objects = GameObject.All.ToArray();
            foreach (var gameObject in objects.Where(o => o.activeInHierarchy))
                Awake(gameObject);
            foreach (var component in Live(objects).Where(c => !c.started))
            {
                component.started = true;
                Call(component, "Start");
            }
            foreach (var component in Live(objects))
                Call(component, "Update");
        }

        internal static void Awake(GameObject gameObject)
        {
            foreach (var component in gameObject.Components.ToArray().Where(c => !c.awoken))
            {
                component.awoken = true;
                Call(component, "Awake");
            }
        }

        private static System.Collections.Generic.IEnumerable<Component> Live(GameObject[] objects)
        {
            foreach (var gameObject in objects)
            {
                foreach (var component in gameObject.Components.ToArray())
                {
                    // Checked one by one, as an earlier call may hide, disable or destroy the next.
                    if (!component.destroyed && gameObject.activeInHierarchy && component.awoken
                        && (!(component is Behaviour behaviour) || behaviour.enabled))
                        yield return component;
                }
            }
        }

        private static void Call(Component component, string method)
        {
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null)
                ?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
