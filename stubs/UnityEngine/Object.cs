// Stand-in for the Unity engine: objects, components and the script lifecycle, only as far as the
// game's scripts use them. Not Unity's code; written from the calls in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        // Removal happens at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Frames.dying.Add(obj);
            }
        }

        /// <summary>
        /// Does nothing in this stub; Unity keeps the object alive through a scene load.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        // Copies a GameObject with its children and components; references inside the copied tree
        // point at the copies. The copy wakes once it is whole.
        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            // Only GameObjects can be copied here, and a component original throws
            // InvalidCastException; Unity copies the component's whole object and returns the
            // matching component.
            GameObject copy = ((GameObject)(Object)original).CopyTree(copies);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, copies);
                }
            }
            copy.Refresh();
            return (T)(Object)copy;
        }

        static void CopyFields(Object source, Object target, Dictionary<Object, Object> copies)
        {
            // Only public instance fields are copied here, unlike Unity, which also copies private
            // fields marked SerializeField.
            foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = field.GetValue(source);
                if (value is Object[] array)
                {
                    Array copied = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        copied.SetValue(Remap(array[i], copies), i);
                    }
                    value = copied;
                }
                else if (value is Object obj)
                {
                    value = Remap(obj, copies);
                }
                field.SetValue(target, value);
            }
        }

        static Object Remap(Object obj, Dictionary<Object, Object> copies)
        {
            return (object)obj != null && copies.TryGetValue(obj, out Object copy) ? copy : obj;
        }
    }

    public class GameObject : Object
    {
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform in this stub, while in Unity a plain new
            // GameObject gets a Transform.
            transform = new RectTransform();
            Attach(transform);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Refresh();
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            Refresh();
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        // Wakes or stops every behaviour below this object to follow activeInHierarchy.
        internal void Refresh()
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    behaviour.Follow(activeInHierarchy);
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Refresh();
            }
        }

        internal GameObject CopyTree(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name);
            copy.active = active;
            copies[transform] = copy.transform;
            foreach (Component component in components)
            {
                if (!(component is Transform))
                {
                    Component twin = (Component)Activator.CreateInstance(component.GetType());
                    copy.Attach(twin);
                    copies[component] = twin;
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CopyTree(copies).transform.Link(copy.transform);
            }
            copies[this] = copy;
            return copy;
        }

        internal void DestroyNow()
        {
            transform.Link(null);
            foreach (GameObject gone in Tree())
            {
                gone.destroyed = true;
                gone.Refresh();
                // No OnDestroy is called on destroyed behaviours here, unlike Unity.
                gone.components.ForEach(component => component.destroyed = true);
            }
        }

        IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                foreach (GameObject below in child.gameObject.Tree())
                {
                    yield return below;
                }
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

    public class Transform : Component
    {
        public Vector3 position;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            // worldPositionStays is ignored here; Unity uses it to keep or reset the world
            // position.
            Link(parent);
            gameObject.Refresh();
        }

        internal void Link(Transform parent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool on;
        internal bool started;

        // Awake once, OnEnable on each activation, Start on the next frame; off stops coroutines.
        internal void Follow(bool active)
        {
            if (active && !on && !destroyed)
            {
                on = true;
                if (!awake)
                {
                    awake = true;
                    Call("Awake");
                }
                Call("OnEnable");
                if (!started)
                {
                    Frames.starting.Add(this);
                }
            }
            else if (!active && on)
            {
                // No OnDisable is called here, unlike Unity, which calls it when a behaviour's
                // object goes inactive.
                on = false;
                Frames.Stop(this);
            }
        }

        internal void Call(string method)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (info != null && gameObject.activeInHierarchy)
            {
                info.Invoke(this, null);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                print("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            Frames.Step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
        }

        // Unity stops only the coroutines started by that name, and none here is started so.
        public void StopCoroutine(string methodName)
        {
        }

        public static void print(object message)
        {
            // Writes to standard output; Unity's print logs through Debug.Log.
            Console.WriteLine(message);
        }
    }
}
