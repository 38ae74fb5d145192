// Stand-in for the remaining Unity engine types the project names: Animator, ParticleSystem (with
// its shape module), AssetBundle, WWW (no downloads here: it is done at once and reports an error), the attributes
// SerializeField and AddComponentMenu, and Random and TouchPhase (named in aliases only).
using System;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void SetInteger(string name, int value)
        {
        }
    }

    public enum ParticleSystemShapeType
    {
        Sphere,
        Box,
        SingleSidedEdge
    }

    // Nothing is emitted, so a particle system is never alive.
    public class ParticleSystem : Component
    {
        internal ParticleSystemShapeType shapeType;
        internal Vector3 box = Vector3.one;
        internal float radius = 1f;

        public ShapeModule shape { get { return new ShapeModule(this); } }

        public bool IsAlive() { return false; }

        // A view on the system's shape: setting a value on a copy sets it on the system.
        public struct ShapeModule
        {
            private readonly ParticleSystem _system;

            internal ShapeModule(ParticleSystem system) { _system = system; }

            public ParticleSystemShapeType shapeType { get { return _system.shapeType; } set { _system.shapeType = value; } }

            public Vector3 box { get { return _system.box; } set { _system.box = value; } }

            public float radius { get { return _system.radius; } set { _system.radius = value; } }
        }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get; private set; }

        public T LoadAsset<T>(string name) where T : Object { return null; }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public class WWW : IDisposable
    {
        public WWW(string url) { error = "No downloads in this build: " + url; }

        public bool isDone { get { return true; } }

        public string error { get; private set; }

        public AssetBundle assetBundle { get { return null; } }

        public void Dispose()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public static class Random
    {
    }

    public enum TouchPhase
    {
    }
}
