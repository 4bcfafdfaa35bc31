// Stand-in for the game engine (Unity 4 API): the transform. It holds the world position and
// rotation; moving or turning a transform carries its children with it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Vector3 worldPosition;
        Quaternion worldRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Changing a parent's scale here moves no child and leaves their stored world positions,
        /// whereas in Unity a parent's scale also sets where its children sit in the world; only
        /// lossyScale follows it in this stub.
        /// </summary>
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return worldPosition; }
            set { Shift(value - worldPosition); }
        }

        public Quaternion rotation
        {
            get { return worldRotation; }
            set
            {
                Turn(worldPosition, value * Quaternion.Inverse(worldRotation));
                worldRotation = value;
            }
        }

        /// <summary>The product of the scales up the hierarchy.</summary>
        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(localScale, parentTransform.lossyScale); }
        }

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>The direct child of that name, active or not.</summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
                if (child.name == name)
                    return child;
            return null;
        }
        /// <summary>
        /// Unity's Transform.Find also takes a slash-separated path to a deeper descendant; this
        /// stub only matches a direct child's exact name.
        /// </summary>
        public Transform Find(string name) { return FindChild(name); }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Turn(point, Quaternion.AngleAxis(angle, axis));
        }

        /// <summary>Turns by the euler angles about the object's own axes.</summary>
        public void Rotate(Vector3 eulerAngles) { rotation = worldRotation * Quaternion.Euler(eulerAngles); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        void Shift(Vector3 delta)
        {
            worldPosition = worldPosition + delta;
            foreach (Transform child in children)
                child.Shift(delta);
        }

        void Turn(Vector3 pivot, Quaternion turn)
        {
            worldPosition = pivot + turn * (worldPosition - pivot);
            worldRotation = Normalize(turn * worldRotation);
            foreach (Transform child in children)
                child.Turn(pivot, turn);
        }

        static Quaternion Normalize(Quaternion q)
        {
            float m = (float)System.Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }

        internal void CopyPlacement(Transform from)
        {
            worldPosition = from.worldPosition;
            worldRotation = from.worldRotation;
            localScale = from.localScale;
        }
    }
}
