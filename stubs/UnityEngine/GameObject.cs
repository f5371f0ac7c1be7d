// Stand-in for the Unity engine (UnityEngine.GameObject): components, activation with the
// Awake/OnEnable/OnDisable order, SendMessage/BroadcastMessage by reflection, and the blank
// placeholder rule: on a placeholder, a widget that is asked for is found in its declared objects,
// inactive ones too, or else added, blank.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool placeholder;
        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { Enter(); }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
        }

        /// <summary>Puts this hierarchy in the scene and wakes what is active in it.</summary>
        internal void Enter()
        {
            foreach (GameObject go in Tree()) go.inScene = true;
            if (transform.parent == null && !PlayerLoop.roots.Contains(this)) PlayerLoop.roots.Add(this);
            if (activeInHierarchy) Activate();
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform c in transform.children.ToArray())
                foreach (GameObject g in c.gameObject.Tree()) yield return g;
        }

        IEnumerable<GameObject> ActiveTree()
        {
            if (!activeSelf) yield break;
            yield return this;
            foreach (Transform c in transform.children.ToArray())
                foreach (GameObject g in c.gameObject.ActiveTree()) yield return g;
        }

        internal void Activate()
        {
            foreach (GameObject go in ActiveTree().ToList())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                    b.Wake();
        }

        internal void Deactivate(bool wasActiveSelf)
        {
            bool keep = activeSelf;
            activeSelf = wasActiveSelf;
            List<GameObject> tree = ActiveTree().ToList();
            activeSelf = keep;
            foreach (GameObject go in tree)
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                    b.Sleep();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (value && PlayerLoop.roots.Remove(this)) PlayerLoop.roots.Add(this);
            if (!inScene || was == activeInHierarchy) return;
            if (value) Activate();
            else Deactivate(true);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            var b = c as MonoBehaviour;
            if (b != null && inScene && activeInHierarchy) b.Wake();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            Component c = components.FirstOrDefault(x => type.IsInstanceOfType(x));
            // On a placeholder, a missing widget is added blank and returned, where Unity's
            // GetComponent returns null; types outside the UnityEngine and NGUI assemblies still
            // give null here.
            if (c == null && placeholder && PlayerLoop.IsWidget(type)) c = AddComponent(type);
            return c;
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T found = GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
            if (found == null && placeholder && PlayerLoop.IsWidget(typeof(T)))
            {
                T[] declared = GetComponentsInChildren<T>(true);
                found = declared.Length > 0 ? declared[0] : GetComponent<T>();
            }
            return found;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            IEnumerable<GameObject> tree = includeInactive ? Tree() : (activeInHierarchy ? ActiveTree() : Enumerable.Empty<GameObject>());
            return tree.SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                received |= PlayerLoop.Call(b, methodName, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored: each object is sent DontRequireReceiver, so a
            // broadcast that no script receives logs nothing here, while Unity logs an error for
            // it under RequireReceiver.
            foreach (GameObject go in ActiveTree().ToList())
                go.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (inScene && activeInHierarchy) Deactivate(true);
            foreach (GameObject go in Tree().ToList())
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                    if (b.awake) PlayerLoop.Call(b, "OnDestroy", null, false);
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            transform.SetParentRaw(null);
            PlayerLoop.roots.Remove(this);
        }
    }
}
