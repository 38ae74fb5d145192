// Stand-in for UnityEngine.Object (Unity engine): the base of engine objects. A destroyed object
// compares equal to null, as in the engine; Destroy takes effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _name = string.Empty;

        internal bool isDestroyed;

        public string name
        {
            get { Component c = this as Component; return (object)c != null && (object)c.gameObject != null ? c.gameObject.name : _name; }
            set { Component c = this as Component; if ((object)c != null && (object)c.gameObject != null) c.gameObject.name = value; else _name = value; }
        }

        public static void Destroy(Object obj)
        {
            if ((object)obj != null && !obj.isDestroyed)
            {
                EngineHost.destroyQueue.Add(obj);
            }
        }

        // The live components of type T on the GameObjects of the scene.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in EngineHost.gameObjects.ToArray())
            {
                if (!gameObject.isDestroyed) found.AddRange(gameObject.GetComponents<T>());
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        // Copies a GameObject with its children and components (their fields copied one by one);
        // a missing original (a prefab that is not shipped) gives a new empty GameObject.
        public static Object Instantiate(Object original)
        {
            if ((object)original == null)
            {
                return new GameObject();
            }
            GameObject source = original as GameObject;
            if ((object)source == null)
            {
                Component component = original as Component;
                if ((object)component == null) return (Object)original.MemberwiseClone();
                source = component.gameObject;
                GameObject copy = (GameObject)Instantiate(source);
                return copy.GetComponent(component.GetType());
            }
            return source.Clone(null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            GameObject gameObject = copy as GameObject;
            if ((object)gameObject == null && copy is Component) gameObject = ((Component)copy).gameObject;
            if ((object)gameObject != null)
            {
                gameObject.transform.position = position;
                gameObject.transform.rotation = rotation;
            }
            return copy;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.isDestroyed;
            bool bNull = (object)b == null || b.isDestroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return this == (other as Object); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }
}
