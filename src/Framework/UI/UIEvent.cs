/*
 * A drop-in EventTrigger that turns Unity's pointer, selection and drag events into public
 * callback fields. Each event has a "Simple" callback taking only the event data and a second
 * callback also given this GameObject; the simple one always fires first. The strict flag filters
 * out events whose raycast target is some other object, such as a child. Clearing blockEvent makes
 * click, down, up and drag events also go to the other objects under the pointer, through
 * ThroughEvent. A static flag keeps that forwarding from recursing.
 */
namespace Framework.UI
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using System;
    using System.Collections.Generic;

    public class UIEvent : EventTrigger
    {
        private enum PointerType
        {
            DOWN,
            UP,
            CLICK,
            DRAG
        }

        /// <summary>
        /// Returns the UIEvent already on the object or adds one, so repeated calls share a single
        /// component and its callbacks.
        /// </summary>
        public static UIEvent Get(GameObject obj)
        {
            UIEvent component = obj.GetComponent<UIEvent>();
            if (component == null)
            {
                component = obj.AddComponent<UIEvent>();
            }
            return component;
        }

        /// <summary>
        /// These are plain fields, so assigning with "=" replaces any earlier handler; use "+=" to
        /// chain.
        /// </summary>
        public Action<PointerEventData> onClickSimple;
        public Action<PointerEventData> onPressSimple;
        public Action<PointerEventData> onUpSimple;
        public Action<BaseEventData> onSelectSimple;
        public Action<BaseEventData> onUpdateSelecteSimple;

        public Action<PointerEventData> onEnterSimple;
        public Action<PointerEventData> onExitSimple;

        public Action<PointerEventData> onDragBeginSimple;

        public Action<PointerEventData> onDragSimple;

        public Action<PointerEventData> onDragEndSimple;

        public Action<GameObject, PointerEventData> onClick;
        public Action<GameObject, PointerEventData> onPress;
        public Action<GameObject, PointerEventData> onUp;
        public Action<GameObject, BaseEventData> onSelect;
        public Action<GameObject, BaseEventData> onUpdateSelecte;

        public Action<GameObject, PointerEventData> onEnter;
        public Action<GameObject, PointerEventData> onExit;

        public Action<GameObject, PointerEventData> onDragBegin;
        public Action<GameObject, PointerEventData> onDrag;
        public Action<GameObject, PointerEventData> onDragEnd;

        /// <summary>
        /// When true, an event only fires if this object itself was the hit target; hits on
        /// children are ignored (for clicks a Text hit is still accepted).
        /// </summary>
        public bool strict = false; //在点击上 触发
        /// <summary>
        /// When false, handled pointer events are also sent on to every other raycast hit below the
        /// pointer.
        /// </summary>
        public bool blockEvent = true;

        public override void OnPointerClick(PointerEventData eventData)
        {
            GameObject obj = eventData.pointerCurrentRaycast.gameObject;
            // With strict on, a click on a child passes only if the hit object has a Text
            // component, so button labels still count.
            if (obj.GetComponent<Text>() == null && obj != gameObject && strict)
            {
                return;
            }
            // A Selectable whose component is disabled swallows the click completely: no callbacks
            // and no forwarding.
            Selectable selectable = gameObject.GetComponent<Selectable>();
            if (selectable != null && !selectable.enabled)
            {
                return;
            }

            if (this.onClickSimple != null)
            {
                this.onClickSimple(eventData);
            }
            if (this.onClick != null)
            {
                this.onClick(gameObject, eventData);
            }
            if (!blockEvent)
            {
                ThroughEvent(eventData, PointerType.CLICK);
            }
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            GameObject obj = eventData.pointerPressRaycast.gameObject;
            // Selection is updated before the strict check, so a press on a child still selects
            // that child even when the callbacks are skipped.
            SetSelectObject(obj, eventData);
            if (obj != gameObject && strict)
            {
                return;
            }

            if (this.onPressSimple != null)
            {
                this.onPressSimple(eventData);
            }
            if (this.onPress != null)
            {
                this.onPress(gameObject, eventData);
            }


            if (!blockEvent)
            {
                ThroughEvent(eventData, PointerType.DOWN);
            }
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            GameObject obj = eventData.pointerCurrentRaycast.gameObject;
            if (obj != gameObject && strict)
            {
                return;
            }

            if (this.onUpSimple != null)
            {
                this.onUpSimple(eventData);
            }
            if (this.onUp != null)
            {
                this.onUp(gameObject, eventData);
            }

            if (!blockEvent)
            {
                ThroughEvent(eventData, PointerType.UP);
            }
        }

   

        public override void OnPointerEnter(PointerEventData eventData)
        {
            GameObject obj = eventData.pointerCurrentRaycast.gameObject;
            if (obj != gameObject && strict)
            {
                return;
            }

            if (this.onEnterSimple != null)
            {
                this.onEnterSimple(eventData);
            }
            if (this.onEnter != null)
            {
                this.onEnter(gameObject, eventData);
            }
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            // Exit has no current raycast target to test, so strict compares the object the
            // pointer last entered.
            if (eventData.pointerEnter != gameObject && strict)
            {
                return;
            }

            if (this.onExitSimple != null)
            {
                this.onExitSimple(eventData);
            }
            if (this.onExit != null)
            {
                this.onExit(gameObject, eventData);
            }
        }

        /// <summary>
        /// Selection events ignore strict and are never forwarded.
        /// </summary>
        public override void OnSelect(BaseEventData eventData)
        {
            if (this.onSelectSimple != null)
            {
                this.onSelectSimple(eventData);
            }
            if (this.onSelect != null)
            {
                this.onSelect(gameObject, eventData);
            }
        }

        public override void OnUpdateSelected(BaseEventData eventData)
        {
            if (this.onUpdateSelecteSimple != null)
            {
                this.onUpdateSelecteSimple(eventData);
            }
            if (this.onUpdateSelecte != null)
            {
                this.onUpdateSelecte(gameObject, eventData);
            }
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            GameObject obj = eventData.pointerPressRaycast.gameObject;
            if (obj != gameObject && strict)
            {
                return;
            }

            if (onDragBeginSimple != null)
            {
                onDragBeginSimple(eventData);
            }
            if (onDragBegin != null)
            {
                onDragBegin(gameObject, eventData);
            }
            // Drag start is forwarded to objects below as a pointer-down, so they see a press
            // begin.
            if (!blockEvent)
            {
                ThroughEvent(eventData, PointerType.DOWN);
            }
        }


        public override void OnDrag(PointerEventData eventData)
        {
            // Drag events are filtered by the object first pressed, not by what is under the
            // pointer now.
            if (gameObject != eventData.pointerPressRaycast.gameObject && strict)
            {
                return;
            }

            if (this.onDragSimple != null)
            {
                onDragSimple(eventData);
            }

            if (this.onDrag != null)
            {
                onDrag(this.gameObject, eventData);
            }

            if (!blockEvent)//拖拽不能阻挡怪点击
            {
                ThroughEvent(eventData, PointerType.DRAG);
            }
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            // End of drag checks the object the EventSystem is dragging, and it is forwarded below
            // as a pointer-up.
            if (gameObject != eventData.pointerDrag && strict)
            {
                return;
            }

            if (this.onDragEndSimple != null)
            {
                onDragEndSimple(eventData);
            }

            if (this.onDragEnd != null)
            {
                onDragEnd(gameObject, eventData);
            }

            if (!blockEvent)
            {
                ThroughEvent(eventData, PointerType.UP);
            }
        }



        void SetSelectObject(GameObject obj, BaseEventData eventData)
        {
            // Skipped while the EventSystem is already in the middle of changing the selection,
            // for example when this press happens inside another select handler.
            if (EventSystem.current.alreadySelecting)
            {
                return;
            }
            EventSystem.current.SetSelectedGameObject(obj, eventData);
        }

        /// <summary>
        /// Shared by all UIEvent instances: while one forwards an event, forwarding by any other
        /// instance is suppressed. Without it, two overlapping non-blocking UIEvents could keep
        /// passing the same event back and forth.
        /// </summary>
        private static bool forwarding;

        /// <summary>
        /// Re-raycasts at the pointer position and calls the matching handler interface directly on
        /// each hit object other than this one. Example: a non-blocking panel over a Button gets a
        /// click. The panel's own callbacks run, then the Button's OnPointerClick is called with
        /// the same event data.
        /// </summary>
        void ThroughEvent(PointerEventData eventData, PointerType type)
        {
            if (forwarding)
            {
                return;
            }
            forwarding = true;
            try
            {
                List<RaycastResult> list = new List<RaycastResult>();
                EventSystem.current.RaycastAll(eventData, list);
                foreach (var item in list)
                {
                    // Skips this object so its own callbacks aren't run a second time.
                    if (item.gameObject == gameObject)
                    {
                        continue;
                    }
                    // Only the first handler component on each hit object is checked, so a
                    // matching handler on another component of that object isn't reached.
                    IEventSystemHandler ev = item.gameObject.GetComponent<IEventSystemHandler>();
                    if (ev != null)
                    {
                        // At most one branch matches, since each one tests a different event type.
                        if (type == PointerType.CLICK && ev is IPointerClickHandler)
                        {
                            (ev as IPointerClickHandler).OnPointerClick(eventData);
                        }

                        if (type == PointerType.DOWN && ev is IPointerDownHandler)
                        {
                            (ev as IPointerDownHandler).OnPointerDown(eventData);
                        }

                        if (type == PointerType.UP && ev is IPointerUpHandler)
                        {
                            (ev as IPointerUpHandler).OnPointerUp(eventData);
                        }

                        if (type == PointerType.DRAG && ev is IDragHandler)
                        {
                            (ev as IDragHandler).OnDrag(eventData);
                        }
                    }
                }
            }
            finally
            {
                // Resets in finally so an exception thrown in a forwarded handler can't leave
                // forwarding disabled for good.
                forwarding = false;
            }
        }

    }
}
