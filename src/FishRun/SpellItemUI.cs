/*
 * Draggable spell slot. The overload of InitUI that takes an id hooks pointer drag events on the
 * object and stores three callbacks, each given the slot id plus two positions. A drag start is
 * forwarded only while the slot is active, but drag and drag-end events are forwarded whatever the
 * state. SetActive also hides the cooldown image while active, and slots start inactive.
 */
using System;
using FishRun;
using Framework.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FishRun
{
    public class SpellItemUI : UIBase
    {
        public const string RESOURCE_NAME = "SpellItem";

        private int _id;
        private Action<int, Vector3, Vector3> _beginDrag;
        private Action<int, Vector3, Vector3> _drag;
        private Action<int, Vector3, Vector3> _endDrag;
        
        private Image _iconImg;
        private Image _cdImg;
        private Text _costTxt;

        private bool _active = false;

        public override void InitUI()
        {
            _iconImg = GetCom<Image>("ImageIcon");
            _cdImg = GetCom<Image>("ImageCD");
            _costTxt = GetCom<Text>("TextCost");
            UIEvent.Get(gameObject).onDragBeginSimple = OnDragBegin;
            UIEvent.Get(gameObject).onDragSimple = OnDrag;
            UIEvent.Get(gameObject).onDragEndSimple = OnDragEnd;
        }

        public void InitUI(int id, Action<int, Vector3, Vector3> beginDrag, Action<int, Vector3, Vector3> drag,
            Action<int, Vector3, Vector3> endDrag)
        {
            InitUI();
            _id = id;
            _beginDrag = beginDrag;
            _drag = drag;
            _endDrag = endDrag;
            SetIcon();

            SetActive(false);
        }


        private void OnDragBegin(PointerEventData eventData)
        {
            if (!_active)
            {
                return;
            }

            // Passes the slot's world position and the pointer's screen position.
            _beginDrag?.Invoke(_id, transform.position, eventData.position);
        }

        private void OnDrag(PointerEventData eventData)
        {
            // Converts the pointer's screen point into a world point on the slot's plane, using
            // the UI camera.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform, eventData.position, UIManager.UICamera, out Vector3 worldPoint);
            _drag?.Invoke(_id, worldPoint, eventData.position);
        }

        private void OnDragEnd(PointerEventData eventData)
        {
            // Both position arguments are the pointer's screen position here, unlike in the other
            // two callbacks.
            _endDrag?.Invoke(_id, eventData.position, eventData.position);
        }
        
        public void SetActive(bool active)
        {
            // The cooldown overlay is visible whenever the slot is inactive.
            _cdImg.enabled = !active;
            _active = active;
        }

        
        private void SetIcon()
        {
        }
    }
}
