// Stand-in for the Unity engine (part): Transform and RectTransform — a real hierarchy with plain
// positions (world = parent's world + local; rotation and scale are kept, not composed).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { set => eulerAngles = value; }
        // The rotated x axis; setting it turns the object about z (the scripts are 2D).
        public Vector3 right
        {
            get { Quaternion q = rotation; return new Vector3(1 - 2 * (q.y * q.y + q.z * q.z), 2 * (q.x * q.y + q.z * q.w), 2 * (q.x * q.z - q.y * q.w)); }
            set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg);
        }

        public Transform parent => parentTransform;
        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, parentTransform)) return;
            Vector3 w = position;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays) position = w;
            Engine.RefreshTree(gameObject);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string s in n.Split('/')) if ((t = t.children.Find(k => k.name == s)) == null) break;
            return t;
        }
        public Transform FindChild(string n) => Find(n);
        /// <summary>
        /// A root gives 0 here, unlike Unity, which gives its place among the scene's root objects;
        /// SetSiblingIndex on a root does nothing.
        /// </summary>
        public int GetSiblingIndex() => parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Clamp(index, 0, parentTransform.children.Count), this);
        }
        public IEnumerator GetEnumerator() { for (int i = 0; i < children.Count; i++) yield return children[i]; }

        internal void Take(Transform o)
        {
            parentTransform = o.parentTransform; children = o.children; localPosition = o.localPosition; localScale = o.localScale; rotation = o.rotation;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(o)] = this;
            foreach (Transform k in children) k.parentTransform = this;
            o.destroyed = true;
        }
    }

    public partial class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// The value is ignored, unlike Unity, which stores the anchors and uses them in layout.
        /// </summary>
        public Vector2 anchorMin { set { } }
        public Vector2 anchorMax { set { } }
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        /// <summary>
        /// The rect starts at 0,0 here, unlike Unity's, which starts at minus pivot times size,
        /// e.g. -50,-50 for 100 by 100 with a centered pivot.
        /// </summary>
        public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
        public Vector2 offsetMin
        {
            get => anchoredPosition - new Vector2(sizeDelta.x * pivot.x, sizeDelta.y * pivot.y);
            set
            {
                Vector2 o = value - offsetMin;
                sizeDelta -= o;
                anchoredPosition += new Vector2(o.x * (1 - pivot.x), o.y * (1 - pivot.y));
            }
        }
    }
}
