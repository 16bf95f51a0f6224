// Stand-in for the Unity engine's script API (4.x), not the engine: only the members that the
// scripts in src/ call, and what the start (example/) needs to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // False for null and, as in the engine, once destroyed.
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        /// <summary>
        /// Destroys at once here: the object leaves the scene list and its components are marked
        /// dead before this returns, and children are left alone; Unity destroys at the end of the
        /// frame and takes the children too. A component passed alone is only marked dead and stays
        /// on its object, where Unity removes it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            obj.destroyed = true;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                Engine.objects.Remove(go);
                foreach (Component c in go.components.ToArray())
                {
                    Engine.Send(c, "OnDestroy");
                    c.destroyed = true;
                }
            }
        }

        // Destroys after the given seconds of game time.
        public static void Destroy(Object obj, float t)
        {
            Engine.later.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        // Copies a GameObject and its components into the scene.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Copies only the object's own components, field by field, so arrays and other
            // references stay shared with the original and children are not copied; Unity copies
            // the whole hierarchy with its own copies of serialized fields.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.components.Clear();
            foreach (Component c in source.components)
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in copy.components)
            {
                Engine.Send(c, "Awake");
            }
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.GetComponents<T>());
                }
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        // A child of an inactive parent counts as inactive.
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Rigidbody2D rigidbody2D
        {
            get { return GetComponent<Rigidbody2D>(); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            if (c is Transform)
            {
                // A RectTransform takes the place of the plain Transform.
                components.Remove(transform);
                transform = (Transform)c;
            }
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            T[] found = GetComponents<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add((T)c);
                }
            }
            return found.ToArray();
        }

        // Calls the method, public or private, on each script of the object.
        public void SendMessage(string methodName, object value)
        {
            // A method that no script has is skipped silently here, where Unity's default logs an
            // error for a message with no receiver.
            foreach (Component c in components.ToArray())
            {
                Engine.Send(c, methodName, value);
            }
        }

        // A live, active object with the tag.
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, where Unity throws.
            foreach (GameObject go in Engine.objects)
            {
                if (go.activeInHierarchy && go.tag == tag)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public Rigidbody2D rigidbody2D
        {
            get { return gameObject.rigidbody2D; }
        }

        public AudioSource audio
        {
            get { return gameObject.GetComponent<AudioSource>(); }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs the coroutine through at once.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;
    }

    public class RectTransform : Transform
    {
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public Vector2 velocity;
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public class WheelJoint2D : Component
    {
        public bool useMotor;
        private JointMotor2D m_motor;

        // Assigning the motor turns it on, as the engine does.
        public JointMotor2D motor
        {
            get { return m_motor; }
            set { m_motor = value; useMotor = true; }
        }
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction;
    }

    public class AudioSource : Component
    {
        public float pitch = 1;
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y).magnitude;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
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

        public static float Distance(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
    }

    // Keeps the angles it was made from.
    public struct Quaternion
    {
        /// <summary>
        /// Unity reports eulerAngles in 0 to 360, so Euler(0, 0, -30) reads z 330 there but -30
        /// here.
        /// </summary>
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red
        {
            get { return new Color(1, 0, 0, 1); }
        }

        public static Color green
        {
            get { return new Color(0, 1, 0, 1); }
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0, 1);
        }

        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time;

        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }

        /// <summary>
        /// Always 0.02 times timeScale, where Unity measures the real frame time.
        /// </summary>
        public static float deltaTime
        {
            get { return 0.02f * timeScale; }
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    // The start sets the axis and the touches.
    public static class Input
    {
        public static float vertical;
        public static Touch[] touches = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static float GetAxis(string axisName)
        {
            // Returns the set value at once and 0 for any other axis; Unity smooths the keyboard's
            // Vertical axis toward its target.
            return axisName == "Vertical" ? vertical : 0;
        }
    }

    /// <summary>
    /// Fixed at 800 by 480 here; Unity gives the real screen size.
    /// </summary>
    public static class Screen
    {
        public static int width
        {
            get { return 800; }
        }

        public static int height
        {
            get { return 480; }
        }
    }

    // Values kept in a text file, one key a line: its path from PLAYERPREFS, else PlayerPrefs.txt.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string path;

        private static Dictionary<string, object> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, object>();
                path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] part = line.Split(' ');
                        values[part[1]] = part[0] == "f" ? float.Parse(part[2], CultureInfo.InvariantCulture) : (object)int.Parse(part[2]);
                    }
                }
            }
            return values;
        }

        public static int GetInt(string key)
        {
            object value;
            return Values().TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static float GetFloat(string key)
        {
            object value;
            return Values().TryGetValue(key, out value) && value is float ? (float)value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void DeleteAll()
        {
            Values().Clear();
            Save();
        }

        private static void Set(string key, object value)
        {
            Values()[key] = value;
            Save();
        }

        private static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                lines.Add((pair.Value is float ? "f " : "i ") + pair.Key + " " + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(path, lines);
        }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        // Set by Quit; the start then ends.
        public static bool quitting;
        internal static string levelToLoad;

        // Takes effect at the next step.
        public static void LoadLevel(string name)
        {
            levelToLoad = name;
        }

        /// <summary>
        /// Prints the link instead of opening it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Makes no network request here.
    public class WWW
    {
        public string error;

        /// <summary>
        /// error is set at once here; in Unity it stays null until the request finishes.
        /// </summary>
        public WWW(string url)
        {
            error = "no network here: " + url;
        }
    }
}
