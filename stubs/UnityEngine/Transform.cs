// Stand-in for the Unity engine (UnityEngine.Transform): the parent/child hierarchy and local
// values. World position adds the parents' positions; rotation and scale do not enter it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each transform in its parent's children list and, on reparenting, updates the scene's
    /// root list and runs the object's enter, activate or deactivate step when its in-scene active
    /// state changes.
    /// </summary>
    public sealed class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        internal void CopyLocal(Transform t)
        {
            localPosition = t.localPosition;
            localRotation = t.localRotation;
            localScale = t.localScale;
        }

        internal void SetParentRaw(Transform p)
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            GameObject go = gameObject;
            bool was = go.inScene && go.activeInHierarchy;
            Vector3 world = position;
            SetParentRaw(p);
            // Only the world position is kept here; Unity's worldPositionStays also keeps world
            // rotation and scale.
            if (worldPositionStays) position = world;
            if (p == null) { if (go.inScene && !PlayerLoop.roots.Contains(go)) PlayerLoop.roots.Add(go); }
            else PlayerLoop.roots.Remove(go);
            if (p != null && p.gameObject.inScene && !go.inScene) { go.Enter(); return; }
            bool now = go.inScene && go.activeInHierarchy;
            if (now && !was) go.Activate();
            if (was && !now) go.Deactivate(go.activeSelf);
        }

        /// <summary>
        /// A direct child by name (or path). On a placeholder, a missing child appears, blank.
        /// </summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (next == null && t.gameObject.placeholder)
                {
                    var go = new GameObject(part, false) { placeholder = true };
                    go.transform.SetParent(t, false);
                    next = go.transform;
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public int GetSiblingIndex() { return _parent == null ? 0 : _parent.children.IndexOf(this); }
        public void SetAsLastSibling() { if (_parent != null) { _parent.children.Remove(this); _parent.children.Add(this); } }
    }
}
