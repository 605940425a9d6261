// Plain stand-in for Unity's Transform and RectTransform: lets the game's scripts run under .NET.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        /// <summary>
        /// Only World exists here; Unity's Space also has Self.
        /// </summary>
        World,
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform root { get { return parent == null ? this : parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }
        public Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            point = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent == null ? point : parent.TransformPoint(point);
        }
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (parent != null) point = parent.InverseTransformPoint(point);
            point = Quaternion.Inverse(localRotation) * (point - localPosition);
            return new Vector3(point.x / localScale.x, point.y / localScale.y, point.z / localScale.z);
        }
        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(direction, worldUp);
        }
        /// <summary>
        /// The game turns in world space only.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            // relativeTo is ignored and the turn is always about world axes, unlike Unity, where
            // Space.Self turns about the transform's own axes.
            rotation = Quaternion.Euler(eulers) * rotation;
        }

        /// <summary>
        /// Keeps the world position and rotation unless told otherwise; moving under an inactive
        /// parent deactivates, and back.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            Attach(parent, worldPositionStays);
            bool now = gameObject.activeInHierarchy;
            if (!was && now) Host.Activate(gameObject);
            else if (was && !now) Host.Deactivate(gameObject);
        }

        internal void Attach(Transform parent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (this.parent != null) this.parent.children.Remove(this);
            else Host.roots.Remove(gameObject);
            this.parent = parent;
            if (parent != null) parent.children.Add(this);
            else Host.roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
        }

        internal void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in gameObject.components)
            {
                if (c is T t && c) found.Add(t);
            }
            foreach (Transform child in children.ToArray())
            {
                child.Collect(found, includeInactive);
            }
        }
    }

    public class RectTransform : Transform
    {
    }
}
