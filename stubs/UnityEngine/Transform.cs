// Stand-in for UnityEngine.Transform and RectTransform: a real hierarchy; positions, scales and
// sizes are kept as values but nothing is laid out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        /// <summary>
        /// Position, rotation and eulerAngles are the local values here, so a parent's offset,
        /// rotation or scale never enters them, unlike Unity, where these are world-space.
        /// </summary>
        public Vector3 position { get => localPosition; set => localPosition = value; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }

        public Transform parent { get => parentValue; set => SetParent(value); }
        public Transform root { get { var t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        /// <summary>
        /// worldPositionStays is ignored and local values stay as they were, whereas Unity adjusts
        /// them to keep the world pose when it is true.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentValue && (p == null || p.children.Contains(this))) return;
            var before = gameObject.Descendants().Where(g => g.activeInHierarchy).ToList();
            parentValue?.children.Remove(this);
            parentValue = p;
            p?.children.Add(this);
            var after = gameObject.Descendants().Where(g => g.activeInHierarchy).ToList();
            foreach (var g in after.Except(before).ToList()) g.Activated();
            foreach (var g in before.Except(after).ToList()) g.Deactivated();
        }

        public int GetSiblingIndex() => parentValue == null ? 0 : parentValue.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (parentValue == null) return;
            parentValue.children.Remove(this);
            parentValue.children.Insert(Math.Max(0, Math.Min(index, parentValue.children.Count)), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>
        /// Only localEulerAngles changes; localRotation is a separate value here and does not
        /// follow, unlike Unity, where both describe one rotation.
        /// </summary>
        public void Rotate(Vector3 euler) => localEulerAngles += euler;

        internal virtual void CopyValues(Transform other)
        {
            localPosition = other.localPosition; localScale = other.localScale;
            localRotation = other.localRotation; localEulerAngles = other.localEulerAngles;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector3 anchoredPosition3D { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);

        internal override void CopyValues(Transform other)
        {
            base.CopyValues(other);
            if (other is RectTransform r)
            {
                anchoredPosition = r.anchoredPosition; sizeDelta = r.sizeDelta; anchorMin = r.anchorMin;
                anchorMax = r.anchorMax; pivot = r.pivot; offsetMin = r.offsetMin; offsetMax = r.offsetMax;
            }
        }
    }
}
