// Stand-in for UnityEngine.Transform (Unity engine): position, rotation and scale relative to the
// parent; world values are the parent's transform applied to the local ones.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                // The world position, rotation and scale stay as they were.
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                SetParentOnly(value);
                Vector3 parentScale = (object)value == null ? Vector3.one : value.lossyScale;
                position = worldPosition;
                rotation = worldRotation;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
        }

        internal void SetParentOnly(Transform value)
        {
            if ((object)_parent != null) _parent.children.Remove(this);
            _parent = value;
            if ((object)value != null) value.children.Add(this);
        }

        public Vector3 position
        {
            get { return (object)_parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = (object)_parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)_parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = (object)_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            // Multiplies the scales axis by axis, leaving rotations out; Unity derives it from the
            // world matrix, so a rotated child under an unevenly scaled parent gets a skewed value
            // there.
            get { return (object)_parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localRotation * Vector3.Scale(localScale, point) + localPosition;
            return (object)_parent == null ? inParent : _parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = (object)_parent == null ? point : _parent.InverseTransformPoint(point);
            Vector3 p = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
        }

        private static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        // A child by name, or a path of names separated by '/'.
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.gameObject.name == part) { next = child; break; }
                }
                if ((object)next == null) return null;
                current = next;
            }
            return current;
        }

        public Transform FindChild(string name) { return Find(name); }

        internal void CopyLocal(Transform source, Transform parent)
        {
            SetParentOnly(parent);
            localPosition = source.localPosition;
            localRotation = source.localRotation;
            localScale = source.localScale;
        }

        internal override Component CloneFor(GameObject owner) { return owner.transform; }
    }
}
