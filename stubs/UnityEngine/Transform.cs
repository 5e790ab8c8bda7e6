// A stand-in for the Unity engine: Transform and RectTransform. Children follow their parent;
// SetParent keeps the world position.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }
        public Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 inParent = parentTransform == null ? w : parentTransform.InverseTransformPoint(w);
            Vector3 p = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else if (gameObject.inScene) Engine.roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }

        internal void MoveTo(Transform other)
        {
            other.localPosition = localPosition;
            other.localRotation = localRotation;
            other.localScale = localScale;
            other.parentTransform = parentTransform;
            other.children = children;
            foreach (Transform c in children) c.parentTransform = other;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = other;
        }

        internal IEnumerable<Transform> Tree()
        {
            yield return this;
            foreach (Transform c in children.ToList())
                foreach (Transform t in c.Tree()) yield return t;
        }

        internal T FindInChildren<T>()
        {
            return Tree().Where(t => t.gameObject.activeInHierarchy).Select(t => t.gameObject.GetComponent<T>())
                .FirstOrDefault(c => c != null);
        }
        internal T[] FindAllInChildren<T>()
        {
            return Tree().Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.Where(c => !c.destroyed).OfType<T>()).ToArray();
        }
        internal T FindInParent<T>()
        {
            for (Transform t = this; t != null; t = t.parentTransform)
            {
                T c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default(T);
                if (c != null) return c;
            }
            return default(T);
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// The size comes from sizeDelta alone; Unity adds the parent's size times the spread
        /// between anchorMin and anchorMax, so this matches Unity only when the two anchors are
        /// equal.
        /// </summary>
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }
}
