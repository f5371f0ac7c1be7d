// Stand-in for the Unity engine (UnityEngine.Object): names, Unity's null rules, Instantiate as a deep
// copy of the hierarchy's serialized fields with references inside it remapped, and Destroy at the
// end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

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
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopySerialized(pair.Key, pair.Value, map);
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
                if (c is Transform) { go.transform.CopyLocal((Transform)c); map[c] = go.transform; continue; }
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = go;
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.children.ToArray())
                CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
            return go;
        }

        /// <summary>
        /// Copies what Unity serializes: public (or [SerializeField]) fields of plain values,
        /// object references (pointed into the copy where they point into the original), lists
        /// and [Serializable] classes. Anything else keeps the value its constructor gave.
        /// </summary>
        static void CopySerialized(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                    object v;
                    if (Copy(f.GetValue(from), f.FieldType, map, out v)) f.SetValue(to, v);
                }
        }

        static bool Copy(object value, Type type, Dictionary<object, object> map, out object copy)
        {
            copy = value;
            object mapped;
            if (value == null || type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
            if (value is Object) { if (map.TryGetValue(value, out mapped)) copy = mapped; return true; }
            if (type.IsValueType) return true;
            var list = value as IList;
            if (list != null && (type.IsArray || type.IsGenericType))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = new ArrayList();
                foreach (object e in list) { object ce; if (!Copy(e, element, map, out ce)) return false; items.Add(ce); }
                copy = type.IsArray ? (object)items.ToArray(element) : Activator.CreateInstance(type, items.ToArray(element));
                return true;
            }
            if (!type.IsDefined(typeof(SerializableAttribute), false)) return false;
            copy = Activator.CreateInstance(value.GetType(), true);
            CopySerialized(value, copy, map);
            return true;
        }

        public static void Destroy(Object obj) { if (!ReferenceEquals(obj, null)) PlayerLoop.destroyQueue.Add(obj); }
        /// <summary>
        /// The delay t is ignored: the object is destroyed at the end of the current frame, as with
        /// Destroy(obj), where Unity waits t seconds first.
        /// </summary>
        public static void Destroy(Object obj, float t) { Destroy(obj); }
        public static void DestroyImmediate(Object obj) { if (!ReferenceEquals(obj, null)) obj.DestroyNow(); }
        /// <summary>
        /// Empty here, so PlayerLoop.Clear destroys such an object along with the rest of the
        /// scene, while Unity keeps it alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        internal virtual void DestroyNow() { destroyed = true; }
    }
}
