// A plain stand-in for the Unity engine, which cannot run here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events { public class UnityEvent { } }

namespace UnityEngine.UI { public class Text : Component { public string text; } }

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static List<GameObject> objects = new();
        public static List<Action> scenes = new();

        /// <summary>
        /// Runs the scene at once, unlike Unity, where a loaded scene takes the old one's place in
        /// the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            objects.Clear();
            scenes[sceneBuildIndex]();
        }

        internal static T[] Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();

        public static void RunFrame()
        {
            while (Active<MonoBehaviour>().FirstOrDefault(s => !s.started) is { } fresh)
            {
                fresh.started = true;
                fresh.Call("Start");
            }
            foreach (var s in Active<MonoBehaviour>()) s.Call("Update");
            foreach (var s in Active<MonoBehaviour>()) s.StepCoroutines();
            Physics.Step();
            Input.keyDown = null;
        }
    }
}
