// Stand-in for Unity's Transform and RectTransform: a parent/child hierarchy whose world position, rotation and scale
// are composed through the parents (translate, rotate, scale per level, as Unity does without shear).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NoClone] internal Transform m_parent;
        [NoClone] internal List<Transform> m_children = new List<Transform>();
        [NoClone] internal Vector3 m_localPosition = Vector3.zero;
        [NoClone] internal Quaternion m_localRotation = Quaternion.identity;
        [NoClone] internal Vector3 m_localScale = Vector3.one;

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 aPoint) { return position + rotation * Vector3.Scale(lossyScale, aPoint); }
        public Vector3 InverseTransformPoint(Vector3 aPoint)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (aPoint - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x != 0 ? local.x / s.x : 0, s.y != 0 ? local.y / s.y : 0, s.z != 0 ? local.z / s.z : 0);
        }

        public void LookAt(Vector3 aPoint) { LookAt(aPoint, Vector3.up); }
        public void LookAt(Vector3 aPoint, Vector3 aUp)
        {
            Vector3 dir = aPoint - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir, aUp);
        }

        //-----------------------------------------------------------
        // hierarchy
        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public IEnumerator GetEnumerator() { return new List<Transform>(m_children).GetEnumerator(); }

        public void SetParent(Transform aParent, bool aWorldPositionStays)
        {
            if (aParent == m_parent) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = aParent;
            if (aParent != null)
            {
                aParent.m_children.Add(this);
                if (gameObject.m_scene != aParent.gameObject.m_scene) Engine.SetScene(gameObject, aParent.gameObject.m_scene);
            }
            if (aWorldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = aParent != null ? aParent.lossyScale : Vector3.one;
                m_localScale = new Vector3(ps.x != 0 ? scale.x / ps.x : 0, ps.y != 0 ? scale.y / ps.y : 0, ps.z != 0 ? scale.z / ps.z : 0);
            }
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive != isActive) Engine.ActivationChanged(gameObject, isActive);
        }

        /// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string aName)
        {
            Transform current = this;
            foreach (string part in aName.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_children)
                {
                    if (child.name == part) { next = child; break; }
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        internal void BecomeRect()
        {
            RectTransform rect = new RectTransform();
            rect.m_gameObject = m_gameObject;
            rect.m_parent = m_parent;
            rect.m_children = m_children;
            rect.m_localPosition = m_localPosition;
            rect.m_localRotation = m_localRotation;
            rect.m_localScale = m_localScale;
            if (m_parent != null) m_parent.m_children[m_parent.m_children.IndexOf(this)] = rect;
            foreach (Transform child in m_children) child.m_parent = rect;
            List<Component> list = m_gameObject.m_components;
            list[list.IndexOf(this)] = rect;
            m_gameObject.m_transform = rect;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        /// <summary>
        /// Here this is just the x and y of localPosition, whatever the anchors and pivots are. In
        /// Unity, anchoredPosition is the pivot's offset from the anchor reference point, so it
        /// differs from localPosition once the anchors do not sit at the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_localPosition.x, m_localPosition.y); }
            set { m_localPosition = new Vector3(value.x, value.y, m_localPosition.z); }
        }

        /// <summary>The size from the parent's rect (the screen at the root) and the anchors, plus sizeDelta.</summary>
        public Rect rect
        {
            get
            {
                Vector2 parentSize = m_parent is RectTransform p ? p.rect.size : new Vector2(Screen.width, Screen.height);
                Vector2 size = new Vector2((anchorMax.x - anchorMin.x) * parentSize.x + sizeDelta.x, (anchorMax.y - anchorMin.y) * parentSize.y + sizeDelta.y);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }
    }
}
