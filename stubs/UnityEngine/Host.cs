// A stand-in for the Unity engine: the scene and frame loop that the engine runs, driven here by a host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host {

        /// <summary>
        /// The host's set-up of a scene's objects, run as the scene loads.
        /// </summary>
        public static Action<string> setUpScene;
        public static string scene { get; private set; }
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static string pending;
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        /// <summary>
        /// Drops the current scene's objects and sets up the named scene.
        /// </summary>
        public static void Load(string name) {
            objects.Clear();
            started.Clear();
            pending = null;
            scene = name;
            setUpScene(name);
        }

        /// <summary>
        /// One frame of dt seconds of simulated time: Awake then Start for behaviours not yet
        /// started, each Update, then a scene load that was asked for.
        /// </summary>
        public static void Frame(float dt) {
            Time.deltaTime = dt * Time.timeScale;
            var live = objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
            foreach (var source in live.OfType<AudioSource>().Where(s => !s.loop)) {
                source.isPlaying = false;
            }
            var behaviours = live.OfType<MonoBehaviour>().ToList();
            var fresh = behaviours.Where(started.Add).ToList();
            fresh.ForEach(b => Send(b, "Awake"));
            fresh.ForEach(b => Send(b, "Start"));
            behaviours.ForEach(b => Send(b, "Update"));
            if (pending != null) {
                Load(pending);
            }
        }

        /// <summary>
        /// As in Unity, an exception in a script is logged and the frame goes on.
        /// </summary>
        static void Send(MonoBehaviour behaviour, string message) {
            try {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
            } catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager {

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) {
            Host.pending = sceneName;
        }
    }
}
