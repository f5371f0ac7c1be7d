// Stand-in for the Unity engine (UnityEngine.Object): names, Unity's null rules, Instantiate as a deep
// copy of the hierarchy with references inside it remapped, and Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject go = (GameObject)Instantiate(original);
            go.transform.SetParent(parent, false);
            return go;
        }

        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = CloneTree(source, map);
            foreach (object o in map.Values)
                if (o is Component) Remap(o, map);
            copy.name = source.name + "(Clone)";
            copy.Enter();
            return original is GameObject ? (Object)copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false);
            go.placeholder = src.placeholder;
            go.activeSelf = src.activeSelf;
            map[src] = go;
            foreach (Component c in src.components)
            {
                Component cc = c is Transform ? go.transform : (Component)c.MemberwiseCloneComponent();
                if (c is Transform) go.transform.CopyLocal((Transform)c);
                else { cc.gameObject = go; go.components.Add(cc); }
                map[c] = cc;
            }
            foreach (Transform child in src.transform.children.ToArray())
                CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
            return go;
        }

        static void Remap(object comp, Dictionary<object, object> map)
        {
            for (Type t = comp.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "gameObject" || f.FieldType.IsValueType) continue;
                    object v = f.GetValue(comp), nv;
                    if (v != null && map.TryGetValue(v, out nv)) f.SetValue(comp, nv);
                    else if (v is IList && !(v is Array) && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        var list = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in (IList)v) list.Add(e != null && map.TryGetValue(e, out nv) ? nv : e);
                        f.SetValue(comp, list);
                    }
                }
        }

        internal Object MemberwiseCloneComponent() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object obj) { if (!ReferenceEquals(obj, null)) PlayerLoop.destroyQueue.Add(obj); }
        public static void Destroy(Object obj, float t) { Destroy(obj); }
        public static void DestroyImmediate(Object obj) { if (!ReferenceEquals(obj, null)) obj.DestroyNow(); }
        public static void DontDestroyOnLoad(Object target) { }

        internal virtual void DestroyNow() { destroyed = true; }
    }
}
