using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace FishRun
{
    /// <summary>
    /// The battle's on-screen joystick. A drag that starts on it is turned into a direction (a
    /// unit vector from the press point to the finger, zero inside the dead zone) and passed to
    /// the registered callbacks: begin, every drag step, and end (with zero, the stick let go).
    /// </summary>
    public class JoyStickHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>Screen distance from the press point below which the stick reads zero.</summary>
        public float deadZone = 10f;

        private Action<Vector2> _onBegin;
        private Action<Vector2> _onDrag;
        private Action<Vector2> _onEnd;
        private bool _dragging;
        private Vector2 _origin;

        /// <summary>Direction of the drag in progress (zero when not dragging).</summary>
        public Vector2 Direction { get; private set; }

        public void RigisterJoyStickHandler(Action<Vector2> beginDrag, Action<Vector2> drag, Action<Vector2> endDrag)
        {
            _onBegin = beginDrag;
            _onDrag = drag;
            _onEnd = endDrag;
        }

        /// <summary>
        /// Drops the callbacks; a drag in progress goes on without reporting.
        /// </summary>
        public void UnRigisterJoyStickHandler()
        {
            _onBegin = null;
            _onDrag = null;
            _onEnd = null;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            _dragging = true;
            _origin = eventData.pressPosition;
            Direction = DirectionTo(eventData.position);
            if (_onBegin != null)
            {
                _onBegin(Direction);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!_dragging)
            {
                return;
            }
            Direction = DirectionTo(eventData.position);
            if (_onDrag != null)
            {
                _onDrag(Direction);
            }
        }

        /// <summary>
        /// Ends the drag in progress as if the finger had been lifted; eventData may be null.
        /// Does nothing when no drag is in progress.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            if (!_dragging)
            {
                return;
            }
            _dragging = false;
            Direction = Vector2.zero;
            if (_onEnd != null)
            {
                _onEnd(Vector2.zero);
            }
        }

        private Vector2 DirectionTo(Vector2 position)
        {
            Vector2 offset = position - _origin;
            return offset.magnitude <= deadZone ? Vector2.zero : offset.normalized;
        }
    }
}
