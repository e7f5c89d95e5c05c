// Stand-in for the Unity engine, which no registry serves: only the members that the scripts in
// src/ call, plus the host side (the scene, a frame loop, input and messages) that example/ and the
// tests drive. Nothing is rendered, animated or simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static Object Instantiate(Object original)
        {
            return original.Clone();
        }

        /// <summary>
        /// Destroys at once rather than at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                obj.Dispose();
            }
        }

        internal virtual Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        internal virtual void Dispose()
        {
            destroyed = true;
        }

        /// <summary>
        /// Null and destroyed objects are false, and equal to null.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? ReferenceEquals(a, b) : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Every object of the scene, until it is destroyed.
        /// </summary>
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// An active object of the scene with that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        /// <summary>
        /// Calls the named method, private ones included, on each MonoBehaviour of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }

        /// <summary>
        /// Copies the object alone, into the scene: the prefabs that the scripts instantiate are
        /// blank placeholders, with no components or children to copy.
        /// </summary>
        internal override Object Clone()
        {
            GameObject copy = new GameObject(name + "(Clone)");
            copy.activeSelf = activeSelf;
            return copy;
        }

        /// <summary>
        /// Takes the object and its children out of the scene and out of their parent.
        /// </summary>
        internal override void Dispose()
        {
            base.Dispose();
            scene.Remove(this);
            transform.SetParent(null);
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Dispose();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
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
        internal bool started;

        internal void Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    /// <summary>
    /// World values add up the parents' local ones: positions are not turned or scaled, and turns
    /// are about one axis at a time, which is all the scene has. SetParent keeps the local values.
    /// </summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get; private set; }

        public int childCount
        {
            get { return children.Count; }
        }

        internal Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : Quaternion.Euler(parent.eulerAngles + localRotation.eulerAngles); }
            set { localRotation = parent == null ? value : Quaternion.Euler(value.eulerAngles - parent.eulerAngles); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    /// <summary>
    /// Kept as its Euler angles, each in 0..360.
    /// </summary>
    public struct Quaternion
    {
        private Vector3 angles;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public Vector3 eulerAngles
        {
            get { return angles; }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { angles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
        }

        internal static Quaternion Euler(Vector3 angles)
        {
            return Euler(angles.x, angles.y, angles.z);
        }

        private static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }

    public static class Screen
    {
        public static int width;
    }

    /// <summary>
    /// One pointer, button 0. Down and Up are its changes since the last frame.
    /// </summary>
    public static class Input
    {
        internal static bool pressed;
        internal static bool wasPressed;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressed && !wasPressed;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && pressed;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !pressed && wasPressed;
        }
    }

    /// <summary>
    /// A screen pixel is one world unit, and a ray looks along z from the camera.
    /// </summary>
    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
        }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest collider of an active object whose box, around the object's position,
        /// the ray goes through.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject obj in GameObject.scene.Where(o => o.activeInHierarchy))
            {
                Collider collider = obj.GetComponent<Collider>();
                Vector3 offset = obj.transform.position - ray.origin;
                if (collider && Math.Abs(offset.x) <= collider.size.x / 2 &&
                    Math.Abs(offset.y) <= collider.size.y / 2 && offset.z >= 0 && offset.z < nearest)
                {
                    nearest = offset.z;
                    hitInfo.transform = obj.transform;
                }
            }
            return hitInfo.transform;
        }
    }

    /// <summary>
    /// A box of the given size around its object's position.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public void Clear()
        {
        }
    }

    public class Material : Object
    {
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color color)
        {
            colors[name] = color;
        }

        public Color GetColor(string name)
        {
            colors.TryGetValue(name, out Color color);
            return color;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the working folder, one "key=value" a line, so that it outlives
    /// the game.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string path = "PlayerPrefs.txt";

        private static Dictionary<string, int> Load()
        {
            return File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        }

        public static int GetInt(string key)
        {
            Load().TryGetValue(key, out int value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Load();
            values[key] = value;
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            File.Delete(path);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Loads Resources/path.prefab beside the build as a blank placeholder, outside the scene;
        /// null where there is none.
        /// </summary>
        public static Object Load(string path)
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")))
            {
                return null;
            }
            GameObject prefab = new GameObject(Path.GetFileName(path));
            GameObject.scene.Remove(prefab);
            return prefab;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Prints the address: the phone would open that page.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        /// <summary>
        /// Shows the achievements screen of the active platform; there is none until one is
        /// activated.
        /// </summary>
        public static void ShowAchievementsUI()
        {
            Active?.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// What the host does: Unity's own part, driven here by example/ and the tests.
    /// </summary>
    public static class Host
    {
        public static void NewScene()
        {
            GameObject.scene.Clear();
            Input.pressed = Input.wasPressed = false;
        }

        public static void SetPointer(float x, float y, bool pressed)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.pressed = pressed;
        }

        /// <summary>
        /// Calls Start once, before the first Update, then Update, on each enabled MonoBehaviour of
        /// each active object.
        /// </summary>
        public static void Frame()
        {
            List<MonoBehaviour> behaviours = GameObject.scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && Runs(b)))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Runs(b)))
            {
                behaviour.Call("Update");
            }
            Input.wasPressed = Input.pressed;
        }

        private static bool Runs(MonoBehaviour behaviour)
        {
            return behaviour.gameObject && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        void ShowAchievementsUI();
    }
}

namespace UnityEngine.UI
{
}

namespace UnityEngine.Networking
{
}
