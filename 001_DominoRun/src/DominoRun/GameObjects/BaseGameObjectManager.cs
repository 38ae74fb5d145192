namespace DominoRun.GameObjects
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Index = DominoRun.Data.Index;

    /// <summary>
    /// Represents the base of the managers that create the objects of one kind on the game field, place them on
    /// their tiles and remove them again.
    /// </summary>
    /// <typeparam name="T">The component type of the objects.</typeparam>
    /// <typeparam name="TType">The type key the component classes are registered under.</typeparam>
    public abstract class BaseGameObjectManager<T, TType>
        where T : BaseGameFieldTileAttachment
    {
        private readonly Dictionary<TType, Type> _types = new Dictionary<TType, Type>();
        private readonly List<T> _items = new List<T>();
        private GameObject _root;

        protected BaseGameObjectManager(GameField gameField)
        {
            this.GameField = gameField;
            RegisterTypes();
        }

        public GameField GameField { get; private set; }

        public IEnumerable<T> Items
        {
            get { return _items; }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        protected abstract string RootObjectName { get; }

        /// <summary>
        /// Gets the object the created objects are parented to.
        /// </summary>
        protected GameObject Root
        {
            get { return _root ?? (_root = new GameObject(RootObjectName)); }
        }

        public T Add(TType type, Index index)
        {
            return Add(type, index, string.Empty);
        }

        public T Add(TType type, Index index, string properties)
        {
            T item = Create(_types[type]);
            item.transform.parent = this.Root.transform;
            item.Init(this.GameField, properties);

            _items.Add(item);
            item.Place(index);

            return item;
        }

        /// <summary>
        /// Takes the object out of the game; a second call does nothing.
        /// </summary>
        public void Remove(T item)
        {
            if (_items.Remove(item))
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }
        }

        public void Clear()
        {
            foreach (T item in _items)
            {
                if (item.GameFieldTile != null)
                {
                    item.GameFieldTile.RemoveFromTile(item);
                }

                UnityEngine.Object.Destroy(item.gameObject);
            }

            _items.Clear();
        }

        protected abstract void RegisterTypes();

        protected void RegisterType(TType type, Type componentType)
        {
            _types[type] = componentType;
        }

        protected abstract T Create(Type type);

        /// <summary>
        /// Creates a box shaped object with the mesh, a renderer and a collider of the given size.
        /// </summary>
        protected static GameObject CreateBox(string name, Mesh mesh, Vector3 size)
        {
            GameObject gameObject = new GameObject(name);
            gameObject.AddComponent<MeshFilter>().mesh = mesh;
            gameObject.AddComponent<MeshRenderer>();
            gameObject.AddComponent<BoxCollider>().size = size;

            return gameObject;
        }
    }
}
