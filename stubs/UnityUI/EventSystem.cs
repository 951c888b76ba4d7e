// Stand-in for the Unity engine (headless): UnityEngine.EventSystems core (UIBehaviour, EventSystem with selection and UI raycast, event data).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped in this stub; Unity's BaseEventData keeps it and
        /// reads and sets the selected object through it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public InputButton button { get; set; }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public List<GameObject> hovered { get; } = new List<GameObject>();
        public bool eligibleForClick { get; set; }
        public bool dragging { get; set; }
    }

    /// <summary>
    /// Only the hit object is carried here; Unity's RaycastResult also holds the raycaster module,
    /// distance, depth, sorting values and world and screen positions.
    /// </summary>
    public struct RaycastResult
    {
        private GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
            set { _gameObject = value; }
        }
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_current;

        private GameObject _selected;
        private bool _selecting;

        // Unity sets this when the EventSystem is enabled; here the first live one is found on demand.
        public static EventSystem current
        {
            get
            {
                if (s_current == null || !s_current.isActiveAndEnabled)
                {
                    s_current = FindObjectOfType<EventSystem>();
                }
                return s_current;
            }
            set { s_current = value; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return _selected; }
        }

        public bool alreadySelecting
        {
            get { return _selecting; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (_selecting)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            _selecting = true;
            try
            {
                if (selected == _selected)
                {
                    return;
                }
                ExecuteEvents.Execute(_selected, pointer, ExecuteEvents.deselectHandler);
                _selected = selected;
                ExecuteEvents.Execute(_selected, pointer, ExecuteEvents.selectHandler);
            }
            finally
            {
                _selecting = false;
            }
        }

        // The input module sends this to the selected object every frame.
        private void Update()
        {
            // Unity's EventSystem.Update ticks and runs the current input module, which reads real
            // input; this stub runs no module and only forwards the update-selected event itself.
            if (current == this && _selected != null)
            {
                ExecuteEvents.Execute(_selected, new BaseEventData(this), ExecuteEvents.updateSelectedHandler);
            }
        }

        // Hits are the active, enabled Graphics with raycastTarget under a Canvas whose rect holds the
        // point, nearest first: higher canvas sortingOrder first, then later in hierarchy order first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            List<KeyValuePair<Graphic, List<int>>> hits = new List<KeyValuePair<Graphic, List<int>>>();
            foreach (Graphic graphic in FindObjectsOfType<Graphic>())
            {
                if (!graphic.raycastTarget || !graphic.IsActive() || graphic.rectTransform == null)
                {
                    continue;
                }
                Canvas canvas = graphic.canvas;
                if (canvas == null || !canvas.isActiveAndEnabled)
                {
                    continue;
                }
                if (!RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, eventData.position, null))
                {
                    continue;
                }
                hits.Add(new KeyValuePair<Graphic, List<int>>(graphic, HierarchyKey(graphic.transform, canvas.sortingOrder)));
            }
            hits.Sort((a, b) => CompareKeys(b.Value, a.Value));
            for (int i = 0; i < hits.Count; i++)
            {
                Graphic graphic = hits[i].Key;
                raycastResults.Add(new RaycastResult
                {
                    gameObject = graphic.gameObject
                });
            }
        }

        // [sortingOrder, root id, sibling index, ..., sibling index]: a larger key is drawn later (on top).
        private static List<int> HierarchyKey(Transform t, int sortingOrder)
        {
            List<int> key = new List<int>();
            for (; t.parent != null; t = t.parent)
            {
                key.Insert(0, t.GetSiblingIndex());
            }
            key.Insert(0, t.gameObject.GetInstanceID());
            key.Insert(0, sortingOrder);
            return key;
        }

        private static int CompareKeys(List<int> a, List<int> b)
        {
            for (int i = 0; i < a.Count && i < b.Count; i++)
            {
                if (a[i] != b[i])
                {
                    return a[i].CompareTo(b[i]);
                }
            }
            return a.Count.CompareTo(b.Count);
        }
    }
}
