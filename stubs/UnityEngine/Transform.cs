// Stand-in for UnityEngine.Transform and RectTransform: a plain hierarchy with local/world values and rect geometry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EngineHost;

namespace UnityEngine
{
    public enum Space { World, Self }

    public partial class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentField;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        internal Vector3 localPositionField;
        internal Quaternion localRotationField = Quaternion.identity;
        internal Vector3 localScaleField = Vector3.one;

        public virtual Vector3 localPosition { get => localPositionField; set => localPositionField = value; }
        public Vector3 localScale { get => localScaleField; set => localScaleField = value; }
        public Vector3 localEulerAngles { get => localRotationField.eulerAngles; set => localRotationField = Quaternion.Euler(value); }
        public Quaternion rotation
        {
            get => parentField == null ? localRotationField : parentField.rotation * localRotationField;
            set => localRotationField = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentField == null ? localScaleField : Vector3.Scale(parentField.lossyScale, localScaleField);
        public Vector3 position
        {
            get => parentField == null ? localPosition : parentField.TransformPoint(localPosition);
            set => localPosition = parentField == null ? value : parentField.InverseTransformPoint(value);
        }
        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// Built from position, rotation and the component-wise lossyScale instead of a composed
        /// matrix, so a rotated parent with non-uniform scale gives no skew here, unlike Unity's
        /// localToWorldMatrix.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale; var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 TransformVector(Vector3 v) => rotation * Vector3.Scale(lossyScale, v);

        public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
        public void Rotate(Vector3 euler, Space space)
        {
            var q = Quaternion.Euler(euler);
            if (space == Space.Self) localRotationField = localRotationField * q; else rotation = q * rotation;
        }
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space space) { var q = Quaternion.AngleAxis(angle, axis); if (space == Space.Self) localRotationField = localRotationField * q; else rotation = q * rotation; }

        public Transform parent { get => parentField; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentField != null) t = t.parentField; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }
        public int GetSiblingIndex() => parentField == null ? Engine.RootIndex(gameObject) : parentField.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            // A root object is left where it is, while Unity reorders root objects within their
            // scene.
            if (parentField == null) return;
            var l = parentField.children; l.Remove(this);
            l.Insert(Math.Clamp(index, 0, l.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentField) if (t == p) return true; return false; }
        public Transform Find(string n)
        {
            Transform cur = this;
            foreach (var part in n.Split('/'))
            {
                cur = cur.children.FirstOrDefault(c => c.name == part);
                if (cur == null) return null;
            }
            return cur;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public virtual void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            var before = Engine.SnapshotActive(gameObject);
            if (parentField != null) parentField.children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            parentField = p;
            if (p != null) { p.children.Add(this); gameObject.sceneData = null; }
            else Engine.AddRoot(gameObject, Engine.SceneOfOrActive(gameObject));
            if (worldPositionStays)
            {
                rotation = wr;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScaleField = new Vector3(ps.x == 0 ? 0 : ws.x / ps.x, ps.y == 0 ? 0 : ws.y / ps.y, ps.z == 0 ? 0 : ws.z / ps.z);
                position = wp;
            }
            Engine.ApplyActiveChanges(before);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public partial class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        internal Vector2 anchorMinField = new Vector2(0.5f, 0.5f), anchorMaxField = new Vector2(0.5f, 0.5f);
        internal Vector2 anchoredPositionField, sizeDeltaField = new Vector2(100, 100), pivotField = new Vector2(0.5f, 0.5f);
        internal float localZ;

        RectTransform ParentRect => parentField as RectTransform;
        Vector2 ParentSize => ParentRect == null ? Vector2.zero : ParentRect.rect.size;

        public Vector2 anchorMin { get => anchorMinField; set { anchorMinField = value; Changed(); } }
        public Vector2 anchorMax { get => anchorMaxField; set { anchorMaxField = value; Changed(); } }
        public Vector2 pivot { get => pivotField; set { pivotField = value; Changed(); } }
        public Vector2 sizeDelta { get => sizeDeltaField; set { sizeDeltaField = value; Changed(); } }
        public Vector2 anchoredPosition { get => anchoredPositionField; set => anchoredPositionField = value; }
        public Vector3 anchoredPosition3D { get => new Vector3(anchoredPositionField.x, anchoredPositionField.y, localZ); set { anchoredPositionField = value; localZ = value.z; } }
        public Vector2 offsetMin
        {
            get => anchoredPositionField - Vector2.Scale(sizeDeltaField, pivotField);
            set { var d = value - offsetMin; sizeDeltaField -= d; anchoredPositionField += Vector2.Scale(d, Vector2.one - pivotField); Changed(); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPositionField + Vector2.Scale(sizeDeltaField, Vector2.one - pivotField);
            set { var d = value - offsetMax; sizeDeltaField += d; anchoredPositionField += Vector2.Scale(d, pivotField); Changed(); }
        }
        public Rect rect
        {
            get
            {
                var size = Vector2.Scale(ParentSize, anchorMaxField - anchorMinField) + sizeDeltaField;
                return new Rect(-pivotField.x * size.x, -pivotField.y * size.y, size.x, size.y);
            }
        }
        Vector2 AnchorReference()
        {
            if (ParentRect == null) return Vector2.zero;
            var pr = ParentRect.rect;
            var a = new Vector2(anchorMinField.x + (anchorMaxField.x - anchorMinField.x) * pivotField.x, anchorMinField.y + (anchorMaxField.y - anchorMinField.y) * pivotField.y);
            return pr.position + Vector2.Scale(pr.size, a);
        }
        public override Vector3 localPosition
        {
            get { var p = AnchorReference() + anchoredPositionField; return new Vector3(p.x, p.y, localZ); }
            set { anchoredPositionField = (Vector2)value - AnchorReference(); localZ = value.z; }
        }
        public override void SetParent(Transform p, bool worldPositionStays)
        {
            if (worldPositionStays) { base.SetParent(p, true); return; }
            var keep = anchoredPositionField;
            base.SetParent(p, false);
            anchoredPositionField = keep;
        }
        public void GetLocalCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax);
            corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis; var sd = sizeDeltaField; sd[i] = size - ParentSize[i] * (anchorMaxField[i] - anchorMinField[i]); sizeDelta = sd;
        }
        void Changed()
        {
            if (gameObject == null) return;
            Engine.RectChanged(this);
        }
    }

    public class UnityException : Exception { public UnityException(string m) : base(m) { } public UnityException() { } }
}
