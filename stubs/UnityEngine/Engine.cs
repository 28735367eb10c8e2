// A stand-in for the Unity engine: the members that the scripts call, not the engine itself.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Object {

        /// <summary>
        /// A clone of the object with copies of its components, in the current scene.
        /// </summary>
        public static GameObject Instantiate(GameObject original) {
            // Unity runs Awake on a clone of an active object during Instantiate itself; in this
            // stub the clone's scripts get Awake and Start only on Host's next frame.
            var clone = new GameObject(original.name + "(Clone)");
            clone.components.Clear();
            foreach (var component in original.components) {
                clone.Add((Component)component.MemberwiseClone());
            }
            clone.SetActive(original.activeSelf);
            return clone;
        }
    }

    public class GameObject : Object {

        public string name;
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components.Find(c => c is Transform);
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject") {
            this.name = name;
            Host.objects.Add(this);
            AddComponent<Transform>();
        }

        /// <summary>
        /// In Unity, changing the active state also sends OnEnable or OnDisable to the object's
        /// scripts. Here only the flag changes, and Host.Frame picks it up on the next frame.
        /// </summary>
        public void SetActive(bool value) {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type) {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
                if (GetComponent(required.type) == null) {
                    AddComponent(required.type);
                }
            }
            return Add((Component)Activator.CreateInstance(type));
        }

        internal Component Add(Component component) {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class {
            return GetComponent(typeof(T)) as T;
        }

        Component GetComponent(Type type) {
            return components.Find(type.IsInstanceOfType);
        }
    }

    public class Component : Object {

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute {

        public readonly Type type;

        public RequireComponent(Type type) {
            this.type = type;
        }
    }

    public class Transform : Component {

        public Vector3 position;
        public Transform parent { get; private set; }

        /// <summary>
        /// worldPositionStays is ignored and position is never adjusted. In Unity, true keeps the
        /// world position by changing the local one.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays) {
            this.parent = parent;
        }
    }

    public class RectTransform : Transform { }

    public struct Vector3 {
        public float x, y, z;
    }

    public struct Color {

        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green => new Color(0, 1, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
    }

    public class Camera : Component {
        public Color backgroundColor;
    }

    /// <summary>
    /// There are no clips here: a sound that does not loop plays for the frame it is started in.
    /// </summary>
    public class AudioSource : Component {

        public bool loop;
        public bool isPlaying { get; internal set; }

        public void Play() {
            isPlaying = true;
        }

        public void Pause() {
            isPlaying = false;
        }
    }

    public class Font : Object { }

    public class TextAsset : Object {
        public string text;
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    /// <summary>
    /// The phone's tilt, which the host sets.
    /// </summary>
    public static class Input {
        public static DeviceOrientation deviceOrientation;
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
    }

    public enum ScreenOrientation { AutoRotation, Portrait, LandscapeLeft }

    public static class Screen {
        public static int sleepTimeout;
        public static ScreenOrientation orientation;
        public static bool autorotateToPortrait = true;
        public static bool autorotateToPortraitUpsideDown = true;
        public static bool autorotateToLandscapeLeft = true;
        public static bool autorotateToLandscapeRight = true;
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, Android }

    public static class Application {

        public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static bool hasQuit { get; private set; }

        /// <summary>
        /// Quit only records the call, and hasQuit is this stub's own member; Unity closes the
        /// player.
        /// </summary>
        public static void Quit() {
            hasQuit = true;
        }
    }

    public static class Debug {

        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random {

        public static int Range(int min, int max) {
            return System.Random.Shared.Next(min, max);
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs {

        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) {
            ints[key] = value;
        }

        public static int GetInt(string key) {
            return ints.TryGetValue(key, out int value) ? value : 0;
        }
    }

    public static class Resources {

        /// <summary>
        /// Reads Resources/name.txt beside the running program; null when there is none.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (systemTypeInstance != typeof(TextAsset) || !File.Exists(file)) {
                return null;
            }
            return new TextAsset { text = File.ReadAllText(file) };
        }
    }
}
