// A plain stand-in for the Unity engine's UnityEngine assembly, not the engine itself: it holds only
// the members that the game's scripts call, doing the plain work they imply, and what a host needs to
// build scenes and set the input (GameObject.all, AddComponent, Input's fields, Application's fields).
// Nothing is drawn and no video plays; example/ plays the engine's part.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The scripts keep and destroy whole objects only.
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keptOnLoad = true;
        }

        /// <summary>
        /// Here, as in DontDestroyOnLoad, a component passed in throws on the cast, whereas Unity
        /// acts on that component or its object. Here the flag is set at once, whereas Unity
        /// destroys at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).destroyed = true;
        }
    }

    public class GameObject : Object
    {
        /// <summary>Every object made and not yet unloaded, in the order made.</summary>
        public static readonly List<GameObject> all = new List<GameObject>();

        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf = true;
        public bool keptOnLoad;
        public bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return null;
        }

        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 right = new Vector3(1, 0, 0);
        public Vector3 up = new Vector3(0, 1, 0);
        public Vector3 forward = new Vector3(0, 0, 1);

        /// <summary>Turns by angle degrees about an axis given in the object's own frame.</summary>
        public void Rotate(Vector3 axis, float angle)
        {
            Vector3 k = (right * axis.x + up * axis.y + forward * axis.z).normalized;
            right = Turn(right, k, angle);
            up = Turn(up, k, angle);
            forward = Turn(forward, k, angle);
        }

        static Vector3 Turn(Vector3 v, Vector3 k, float angle)
        {
            float cos = (float)Math.Cos(angle * Math.PI / 180), sin = (float)Math.Sin(angle * Math.PI / 180);
            return v * cos + Vector3.Cross(k, v) * sin + k * (Vector3.Dot(k, v) * (1 - cos));
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// A zero vector gives NaN parts here; Unity returns a zero vector.
        /// </summary>
        public Vector3 normalized { get { return this * (1 / (float)Math.Sqrt(Dot(this, this))); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0, 1);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 here; in Unity it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        /// <summary>Whether the left button went down, or up, in this frame.</summary>
        public static bool mouseDown, mouseUp;

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 is ever down or up here; Unity also reports the other buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Fixed sizes here; Unity gives the real pixel size of the camera's view.
        /// </summary>
        public int pixelWidth = 800, pixelHeight = 480;

        /// <summary>The first active camera.</summary>
        public static Camera main
        {
            // Here any active object with a Camera counts, enabled or not; Unity takes the first
            // enabled camera tagged MainCamera.
            get
            {
                foreach (GameObject obj in GameObject.all)
                {
                    Camera camera = obj.GetComponent<Camera>();
                    if (obj.activeSelf && !obj.destroyed && camera != null)
                        return camera;
                }
                return null;
            }
        }

        /// <summary>An orthographic view: the screen's centre is the camera's place, and z is the depth before it.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = orthographicSize * 2 / pixelHeight;
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - pixelWidth / 2f) * unit, eye.y + (position.y - pixelHeight / 2f) * unit, eye.z + position.z);
        }
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class LineRenderer : Renderer
    {
        public readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class ParticleSystem : Component
    {
    }

    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, WindowsWebPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string persistentDataPath = ".";
        public static int loadedLevel;
        /// <summary>The scene that LoadLevel asked for, -1 when none waits; the host loads it.</summary>
        public static int levelToLoad = -1;

        /// <summary>
        /// Only records the index here; Unity loads the scene itself.
        /// </summary>
        public static void LoadLevel(int index) { levelToLoad = index; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color black { get { return new Color { a = 1 }; } }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Handheld
    {
        /// <summary>No video plays here: the movie's name is written out.</summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Console.WriteLine("movie: " + path);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
