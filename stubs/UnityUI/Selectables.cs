// Stand-in for the Unity engine (headless): UI controls (Selectable, Button, Toggle, ToggleGroup, InputField, Slider, ScrollRect).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler
    {
        private bool _interactable = true;
        private Graphic _targetGraphic;

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }

        // The editor fills this with the Graphic on the same object when the control is added; a view
        // file does not, so an unset one falls back to that Graphic.
        public Graphic targetGraphic
        {
            get
            {
                if (_targetGraphic == null)
                {
                    _targetGraphic = GetComponent<Graphic>();
                }
                return _targetGraphic;
            }
            set { _targetGraphic = value; }
        }

        /// <summary>
        /// Unlike Unity's Selectable, whose IsInteractable also turns false when a parent
        /// CanvasGroup blocks interaction, this stub returns only the interactable flag.
        /// </summary>
        public virtual bool IsInteractable()
        {
            return _interactable;
        }

        // A press selects the control.
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsInteractable() && EventSystem.current != null
                && !EventSystem.current.alreadySelecting)
            {
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            }
        }
    }

    /// <summary>
    /// Unlike Unity's Button, which also fires onClick on a submit event, this stub raises onClick
    /// only on a left-button pointer click.
    /// </summary>
    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private readonly ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return _onClick; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                _onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public readonly ToggleEvent onValueChanged = new ToggleEvent();

        private bool _isOn;
        private ToggleGroup _group;

        // Joining a group while on switches the group's other toggles off.
        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                _group = value;
                if (_group != null && _isOn && IsActive())
                {
                    _group.NotifyToggleOn(this);
                }
            }
        }

        public bool isOn
        {
            get { return _isOn; }
            set { Set(value); }
        }

        // In a group that does not allow switching off, the last toggle on refuses to turn off. Turning
        // one on turns the others off (their callbacks run first), then this toggle's callback runs.
        private void Set(bool value)
        {
            if (_isOn == value)
            {
                return;
            }
            bool grouped = _group != null && IsActive();
            if (!value && grouped && !_group.allowSwitchOff && !_group.AnyOtherToggleOn(this))
            {
                return;
            }
            _isOn = value;
            if (value && grouped)
            {
                _group.NotifyToggleOn(this);
            }
            onValueChanged.Invoke(_isOn);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }

    // Members are the active, enabled toggles whose group is this one, in creation order (as Unity
    // registers toggles when they are enabled).
    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }

        private List<Toggle> Members()
        {
            List<Toggle> list = new List<Toggle>();
            foreach (Toggle toggle in FindObjectsOfType<Toggle>())
            {
                if (toggle.group == this && toggle.IsActive())
                {
                    list.Add(toggle);
                }
            }
            return list;
        }

        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in Members())
            {
                if (other != toggle)
                {
                    other.isOn = false;
                }
            }
        }

        internal bool AnyOtherToggleOn(Toggle toggle)
        {
            return Members().Exists(t => t != toggle && t.isOn);
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            return Members().FindAll(t => t.isOn);
        }

        public void SetAllTogglesOff()
        {
            bool old = allowSwitchOff;
            allowSwitchOff = true;
            foreach (Toggle toggle in Members())
            {
                toggle.isOn = false;
            }
            allowSwitchOff = old;
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        public class OnChangeEvent : UnityEvent<string>
        {
        }

        /// <summary>
        /// Nothing in this stub ever invokes onEndEdit, whereas Unity's InputField fires it when
        /// editing ends.
        /// </summary>
        private readonly SubmitEvent _onEndEdit = new SubmitEvent();
        private readonly OnChangeEvent _onValueChanged = new OnChangeEvent();
        private string _text = string.Empty;

        public SubmitEvent onEndEdit
        {
            get { return _onEndEdit; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return _onValueChanged; }
        }

        // Setting the text from code also reports the change, as Unity's InputField does.
        public string text
        {
            get { return _text; }
            set
            {
                // This stub keeps any newlines, tabs or length; Unity's InputField strips newlines
                // and tabs from single-line fields and truncates to its character limit before
                // reporting the change.
                string v = value ?? string.Empty;
                if (v == _text)
                {
                    return;
                }
                _text = v;
                _onValueChanged.Invoke(_text);
            }
        }
    }

    public class Slider : Selectable
    {
        private float _value;

        public float value
        {
            get { return _value; }
            // This stub always clamps to 0..1 and reports nothing. Unity's Slider clamps to
            // minValue..maxValue (0..1 by default), rounds when wholeNumbers is set and fires
            // onValueChanged.
            set { _value = Mathf.Clamp01(value); }
        }
    }

    // Dragging moves the content with the pointer along the enabled axes; there is no inertia or
    // elastic spring back.
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        private readonly ScrollRectEvent _onValueChanged = new ScrollRectEvent();
        private RectTransform _content;
        private RectTransform _viewport;
        private bool _horizontal = true;
        private bool _vertical = true;
        private bool _dragging;
        private Vector2 _pointerStart;
        private Vector2 _contentStart;

        public RectTransform content
        {
            get { return _content; }
            set { _content = value; }
        }

        public RectTransform viewport
        {
            get { return _viewport; }
            set { _viewport = value; }
        }

        public bool horizontal
        {
            get { return _horizontal; }
            set { _horizontal = value; }
        }

        public bool vertical
        {
            get { return _vertical; }
            set { _vertical = value; }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return _onValueChanged; }
        }

        /// <summary>
        /// This body is empty, while Unity's StopMovement zeroes the scroll velocity; this stub
        /// keeps no velocity at all.
        /// </summary>
        public void StopMovement()
        {
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || _content == null)
            {
                return;
            }
            _pointerStart = eventData.position;
            _contentStart = _content.anchoredPosition;
            _dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!_dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || _content == null)
            {
                return;
            }
            // This stub moves the content by the raw screen-space pointer delta. Unity first
            // converts the pointer into the viewport's local space, so canvas scaling changes the
            // distance there, and it also clamps or springs at the edges.
            Vector2 target = _contentStart + (eventData.position - _pointerStart);
            Vector2 current = _content.anchoredPosition;
            SetContentAnchoredPosition(new Vector2(_horizontal ? target.x : current.x, _vertical ? target.y : current.y));
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                _dragging = false;
            }
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (position == _content.anchoredPosition)
            {
                return;
            }
            _content.anchoredPosition = position;
            _onValueChanged.Invoke(normalizedPosition);
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
        }

        public float horizontalNormalizedPosition
        {
            get { return GetNormalized(0); }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalized(1); }
        }

        // 0 = content's low edge on the view's low edge, 1 = high edge on high edge (Unity's convention),
        // measured on the world corners of the view (viewport, else this object) and of the content.
        private float GetNormalized(int axis)
        {
            if (!Bounds(out Vector2 viewMin, out Vector2 viewSize, out Vector2 contentMin, out Vector2 contentSize))
            {
                return 0f;
            }
            float hidden = contentSize[axis] - viewSize[axis];
            if (hidden <= 0f)
            {
                return viewMin[axis] > contentMin[axis] ? 1f : 0f;
            }
            return (viewMin[axis] - contentMin[axis]) / hidden;
        }

        private bool Bounds(out Vector2 viewMin, out Vector2 viewSize, out Vector2 contentMin, out Vector2 contentSize)
        {
            RectTransform view = _viewport != null ? _viewport : transform as RectTransform;
            viewMin = viewSize = contentMin = contentSize = Vector2.zero;
            if (_content == null || view == null)
            {
                return false;
            }
            Vector3[] corners = new Vector3[4];
            view.GetWorldCorners(corners);
            viewMin = corners[0];
            viewSize = corners[2] - corners[0];
            _content.GetWorldCorners(corners);
            contentMin = corners[0];
            contentSize = corners[2] - corners[0];
            return true;
        }
    }
}
