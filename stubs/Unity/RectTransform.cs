// Stand-in for the Unity engine (headless): RectTransform (anchors, pivot and size against the parent's rect).
using System;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        [SerializeField]
        private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField]
        private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField]
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [SerializeField]
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        private RectTransform()
        {
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { KeepAnchored(() => m_AnchorMin = value); }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { KeepAnchored(() => m_AnchorMax = value); }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { KeepAnchored(() => m_SizeDelta = value); }
        }

        // The pivot's offset from its anchor reference point; localPosition holds the truth.
        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorReference(); }
            set
            {
                Vector2 p = AnchorReference() + value;
                localPosition = new Vector3(p.x, p.y, localPosition.z);
            }
        }

        public Vector3 anchoredPosition3D
        {
            get
            {
                Vector2 a = anchoredPosition;
                return new Vector3(a.x, a.y, localPosition.z);
            }
            set
            {
                Vector2 p = AnchorReference() + new Vector2(value.x, value.y);
                localPosition = new Vector3(p.x, p.y, value.z);
            }
        }

        // The rectangle in local space, relative to the pivot.
        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4)
            {
                Debug.LogError("Calling GetLocalCorners with an array that is null or has less than 4 elements.");
                return;
            }
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4)
            {
                Debug.LogError("Calling GetWorldCorners with an array that is null or has less than 4 elements.");
                return;
            }
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++)
            {
                fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
            }
        }

        private Rect ParentRect()
        {
            RectTransform p = _parent as RectTransform;
            // With no RectTransform parent, the rect is measured against an empty rect, so its
            // size is just sizeDelta. In Unity, a root canvas is sized by its Canvas component
            // instead.
            return p == null ? new Rect(0f, 0f, 0f, 0f) : p.rect;
        }

        private Vector2 Size()
        {
            Vector2 parentSize = ParentRect().size;
            return Vector2.Scale(parentSize, m_AnchorMax - m_AnchorMin) + m_SizeDelta;
        }

        private Vector2 AnchorReference()
        {
            Rect p = ParentRect();
            Vector2 aMin = p.position + Vector2.Scale(p.size, m_AnchorMin);
            Vector2 aMax = p.position + Vector2.Scale(p.size, m_AnchorMax);
            return aMin + Vector2.Scale(aMax - aMin, m_Pivot);
        }

        // Unity keeps anchoredPosition (of this and of the child rects) when anchors, pivot or size change.
        private void KeepAnchored(Action change)
        {
            Vector2 anchored = anchoredPosition;
            RectTransform[] children = new RectTransform[_children.Count];
            Vector3[] childAnchored = new Vector3[_children.Count];
            for (int i = 0; i < _children.Count; i++)
            {
                children[i] = _children[i] as RectTransform;
                if (children[i] != null)
                {
                    childAnchored[i] = children[i].anchoredPosition3D;
                }
            }
            change();
            anchoredPosition = anchored;
            for (int i = 0; i < children.Length; i++)
            {
                if (children[i] != null)
                {
                    children[i].anchoredPosition3D = childAnchored[i];
                }
            }
        }

        internal void CopyRectFrom(RectTransform other)
        {
            m_AnchorMin = other.m_AnchorMin;
            m_AnchorMax = other.m_AnchorMax;
            m_SizeDelta = other.m_SizeDelta;
            m_Pivot = other.m_Pivot;
        }
    }
}
