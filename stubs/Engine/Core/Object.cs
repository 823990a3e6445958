// Stand-in for the Unity engine (part): UnityEngine.Object — ids, names, Unity's "== null" for destroyed
// objects, Instantiate (deep copy of a hierarchy), Destroy, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        static int ids;
        [NonSerialized] internal int id = ++ids;
        [NonSerialized] internal bool destroyed;
        string objectName;

        public string name
        {
            get => this is Component c ? c.gameObject.name : objectName;
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;

        public static bool operator ==(Object a, Object b) =>
            a is null ? b is null || b.destroyed : b is null ? a.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => Copy(original, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Copy(original, true, position, rotation);

        // Unity's copy: the whole hierarchy, every component's fields; references into the original
        // hierarchy point into the copy; lists and arrays are new; delegates and other runtime-only
        // objects are not carried over (the copy keeps what its constructor gave).
        static T Copy<T>(T original, bool place, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = Clone(src, map);
            root.name = src.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component c)
                    for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && Map(f.GetValue(c), map, out object v)) f.SetValue(kv.Value, v);
            Transform tr = root.transform;
            if (place)
            {
                tr.localPosition = position;
                tr.rotation = rotation;
            }
            else tr.localPosition = src.transform.position;
            Engine.RefreshTree(root);
            return (T)map[original];
        }

        static GameObject Clone(GameObject g, Dictionary<Object, Object> map)
        {
            var n = new GameObject(g.name, false) { tag = g.tag, selfActive = g.selfActive };
            map[g] = n;
            foreach (Component c in g.comps)
            {
                var k = (Component)Activator.CreateInstance(c.GetType(), true);
                k.go = n;
                n.comps.Add(k);
                map[c] = k;
            }
            foreach (Transform ch in g.transform.children)
            {
                Transform k = Clone(ch.gameObject, map).transform;
                k.parentTransform = n.transform;
                n.transform.children.Add(k);
            }
            return n;
        }

        static bool Map(object v, Dictionary<Object, Object> map, out object r)
        {
            r = v;
            switch (v)
            {
                case null: case string _: return true;
                case Object o:
                    r = map.TryGetValue(o, out Object m) ? m : o;
                    return true;
                case Array a when a.Rank == 1:
                    Array b = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) if (Map(a.GetValue(i), map, out object e)) b.SetValue(e, i);
                    r = b;
                    return true;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var n = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) n.Add(Map(e, map, out object x) ? x : null);
                    r = n;
                    return true;
                // A field holding a plain class instance keeps the copy's constructor value,
                // unlike Unity, which deep-copies [Serializable] classes.
                default: return v.GetType().IsValueType;
            }
        }

        public static void Destroy(Object obj) { if (obj != null) Engine.Doom(obj); }
        /// <summary>
        /// Marks an object even when it has a parent, unlike Unity, which keeps only root objects
        /// and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).keep = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        internal static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Prepend<Object>(g)).OfType<T>().ToArray();
    }
}
