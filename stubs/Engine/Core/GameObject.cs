// Stand-in for the Unity engine (part): GameObject — components, activation, tags, Find.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> comps = new List<Component>();
        internal bool selfActive = true, prefab, keep;

        public GameObject(string name) : this(name, false) => comps.Add(new Transform { go = this });
        internal GameObject(string name, bool bare) { this.name = name; Engine.all.Add(this); }

        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";

        public bool activeSelf => selfActive;
        // Active with all its parents (prefabs count too, as Unity's GetComponentInChildren sees them).
        internal bool Chain => selfActive && (transform.parentTransform == null || transform.parentTransform.gameObject.Chain);
        public bool activeInHierarchy => !prefab && Chain;
        public void SetActive(bool value) { if (selfActive == value) return; selfActive = value; Engine.RefreshTree(this); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // Unity adds what [RequireComponent] names first.
            for (Type t = type; t != null; t = t.BaseType)
                foreach (CustomAttributeData a in t.GetCustomAttributesData())
                    if (a.AttributeType == typeof(RequireComponent))
                        foreach (CustomAttributeTypedArgument r in a.ConstructorArguments)
                            if (r.Value is Type need && !comps.Exists(need.IsInstanceOfType)) AddComponent(need);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            if (c is Transform n)
            {
                // A RectTransform takes the plain Transform's place, as in Unity.
                if (type.IsInstanceOfType(transform)) return transform;
                n.Take(transform); comps[0] = n; return n;
            }
            comps.Add(c);
            Engine.Refresh(c);
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in comps) if (c is T t) return t; return default; }
        public T GetComponentInChildren<T>() => ComponentsInChildren<T>().FirstOrDefault();
        IEnumerable<T> ComponentsInChildren<T>()
        {
            if (!Chain) yield break;
            foreach (Component c in comps.ToArray()) if (c is T t) yield return t;
            foreach (Transform k in transform.children.ToArray()) foreach (T t in k.gameObject.ComponentsInChildren<T>()) yield return t;
        }

        /// <summary>
        /// The whole name is compared, so a name containing '/' never matches a path, unlike Unity,
        /// which walks the hierarchy along such a path.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives an empty array here and null from FindGameObjectWithTag,
        /// unlike Unity, which throws a UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    }
}
