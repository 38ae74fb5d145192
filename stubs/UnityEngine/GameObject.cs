// Stand-in for UnityEngine.GameObject (Unity engine): an object in the scene holding a Transform
// and components; AddComponent sends Awake at once, as the engine does, or, on an inactive object,
// when it is activated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PrimitiveType
    {
        Cube
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool _activeSelf = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            AttachNew(new Transform());
            EngineHost.gameObjects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool isStatic { get; set; }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return _activeSelf && ((object)parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            _activeSelf = value;
            // Deactivating only clears the flag here, while Unity also sends OnDisable to the
            // enabled scripts in the hierarchy that goes inactive.
            if (value) EngineHost.Activated(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            AttachNew(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if ((object)behaviour != null) EngineHost.Added(behaviour);
            return component;
        }

        private void AttachNew(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (!component.isDestroyed && type.IsInstanceOfType(component)) return component;
            }
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (!component.isDestroyed && component is T) found.Add((T)(object)component);
            }
            return found.ToArray();
        }

        // Depth first over this object and its children; only active objects count unless asked.
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject gameObject, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) return;
            found.AddRange(gameObject.GetComponents<T>());
            foreach (Transform child in gameObject.transform.children)
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject gameObject in EngineHost.gameObjects.ToArray())
            {
                // Only a whole name is matched here, while Unity reads a name holding '/' as a
                // path down the hierarchy.
                if (!gameObject.isDestroyed && gameObject.activeInHierarchy && gameObject.name == name) return gameObject;
            }
            return null;
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject gameObject = new GameObject(type.ToString());
            gameObject.AddComponent<MeshFilter>();
            gameObject.AddComponent<MeshRenderer>();
            gameObject.AddComponent<BoxCollider>();
            return gameObject;
        }

        // Copies this object, its components (field by field) and its children; the copies get
        // Awake once the whole tree is built.
        internal GameObject Clone(Transform parent)
        {
            List<MonoBehaviour> awaken = new List<MonoBehaviour>();
            GameObject copy = CloneTree(parent, awaken, (object)parent == null ? name + "(Clone)" : name);
            foreach (MonoBehaviour behaviour in awaken) EngineHost.Added(behaviour);
            return copy;
        }

        private GameObject CloneTree(Transform parent, List<MonoBehaviour> awaken, string copyName)
        {
            GameObject copy = new GameObject(copyName);
            copy._activeSelf = _activeSelf;
            copy.tag = tag;
            copy.layer = layer;
            copy.isStatic = isStatic;
            copy.transform.CopyLocal(transform, parent);
            for (int i = 1; i < components.Count; i++)
            {
                if (components[i].isDestroyed) continue;
                Component component = components[i].CloneFor(copy);
                copy.components.Add(component);
                if (component is MonoBehaviour) awaken.Add((MonoBehaviour)component);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CloneTree(copy.transform, awaken, child.gameObject.name);
            }
            return copy;
        }
    }
}
