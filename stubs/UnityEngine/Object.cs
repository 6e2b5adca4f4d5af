// Plain stand-in of the Unity engine's objects and scene: only the members the game's scripts, the
// example and the tests call. It is not the engine; the host (the example or a test) drives it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Copies the original's GameObject with a copy of each of its components, places the copy at
        /// position in the scene and returns the copy of the original. Rotation is not kept.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)", source.components);
            copy.transform.position = position;
            if (original is GameObject) return copy as T;
            return copy.components[source.components.IndexOf(original as Component)] as T;
        }

        /// <summary>
        /// The scene's components of that type.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.scene)
            {
                foreach (Component c in go.components)
                    if (c is T) found.Add(c as T);
            }
            return found.ToArray();
        }

        /// <summary>
        /// Takes a GameObject out of the scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject.scene.Remove(obj as GameObject);
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            scene.Add(this);
        }

        internal GameObject(string name, List<Component> originals)
        {
            this.name = name;
            foreach (Component c in originals)
                components.Add(c.CopyTo(this));
            scene.Add(this);
        }

        public Transform transform { get { return GetComponent<Transform>(); } }

        public bool activeSelf { get { return active; } }

        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>
        /// Adds a component; a RectTransform takes the place of the plain Transform, as on a UI object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.go = this;
            if (c is Transform) components.RemoveAll(x => x is Transform);
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return scene.Find(go => go.tag == tag);
        }

        /// <summary>
        /// Calls the method of that name, public or not, on each MonoBehaviour of this object: how the
        /// engine's messages reach the scripts.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo method = c.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (method != null) method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.transform; } }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.go = owner;
            return copy;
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
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
