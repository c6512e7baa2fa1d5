// Stand-in for the Unity engine's object model (UnityEngine): game objects, components, the
// hierarchy, cameras, 2D colliders, animators and coroutine waits. Positions are world positions:
// a child does not follow its parent. Engine.cs runs the player loop over these objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        // A component's name is the name of its object
        public string name
        {
            get { return this is Component component ? component.gameObject.name : objectName; }
            set { objectName = value; }
        }

        // Copies the object with its children and components; the copy wakes at once
        public static GameObject Instantiate(GameObject original)
        {
            var copy = original.Copy();
            copy.name = original.name + "(Clone)";
            if (copy.activeSelf)
            {
                Engine.Enable(new[] { copy });
            }
            return copy;
        }

        // Takes effect at the end of the frame
        public static void Destroy(GameObject obj)
        {
            Engine.doomed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // Finds an active object of the scene by name
        public static GameObject Find(string name)
        {
            return Engine.Components<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Runs OnEnable (after Awake, the first time) or OnDisable when the state in the hierarchy changes
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive == activeInHierarchy)
            {
                return;
            }
            if (value)
            {
                Engine.Enable(new[] { this });
            }
            else
            {
                Engine.Disable(new[] { this });
            }
        }

        internal GameObject Copy()
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components.Where(c => !(c is Transform)))
            {
                copy.components.Add(component.CopyTo(copy));
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Copy().transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // Field values are copied as they are
        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        // Runs the named coroutine method up to its first yield; the engine resumes it
        public void StartCoroutine(string methodName)
        {
            Engine.StartRoutine(this, methodName, (System.Collections.IEnumerator)Engine.Call(this, methodName));
        }

        // Stops every coroutine of this script started under that name
        public void StopCoroutine(string methodName)
        {
            Engine.StopRoutines(this, methodName);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                Engine.roots.Remove(gameObject);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            else
            {
                Engine.roots.Add(gameObject);
            }
        }

        // Finds a descendant by a path of child names, such as "HealthBar/Bar"
        public Transform Find(string path)
        {
            var found = this;
            foreach (var childName in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(c => c.name == childName);
            }
            return found;
        }
    }

    // An orthographic camera on a 1080 x 1920 screen
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;
        public int pixelWidth = 1080;
        public int pixelHeight = 1920;

        public static Camera main => Engine.Components<Camera>().FirstOrDefault();

        float UnitsPerPixel => 2 * orthographicSize / pixelHeight;

        // Screen pixels, from the bottom left, to world units
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var centre = transform.position;
            return new Vector3(centre.x + (position.x - pixelWidth / 2f) * UnitsPerPixel,
                centre.y + (position.y - pixelHeight / 2f) * UnitsPerPixel, centre.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var centre = transform.position;
            return new Vector3((position.x - centre.x) / UnitsPerPixel + pixelWidth / 2f,
                (position.y - centre.y) / UnitsPerPixel + pixelHeight / 2f, position.z - centre.z);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    // A box of the given size, centred on its object and scaled with it
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Holds(Vector2 point)
        {
            var centre = transform.position;
            var scale = transform.localScale;
            return Math.Abs(point.x - centre.x) <= size.x * scale.x / 2 && Math.Abs(point.y - centre.y) <= size.y * scale.y / 2;
        }
    }

    public static class Physics2D
    {
        // The active collider holding the point, the newest one on top
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Engine.Components<BoxCollider2D>().LastOrDefault(box => box.Holds(point));
        }
    }

    // Keeps the triggers it gets, in order, for a host or test to see
    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    // Scripts with a lower order wake, start and update first
    public class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }

        public int order { get; }
    }
}
