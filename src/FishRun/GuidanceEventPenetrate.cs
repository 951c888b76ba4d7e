/*
 * Lets a click on a guide mask reach the UI objects under it. With click handling on, a click on
 * this object is raycast again and sent to the hit objects beneath it, or only to one chosen
 * target, and the callback runs once per delivery. With filtering off, only the callback runs.
 * SetTarget and SetHandleTouch configure an instance before clicks arrive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FishRun
{
    public class GuidanceEventPenetrate : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Shared by all instances. It is set while a pass is running, so a click re-sent to
        /// another instance of this component is not passed on again.
        /// </summary>
        private static GameObject StarObj = null;
        bool _isFilterTouch = false;
        bool _isHandleTouch = false;
        GameObject _target = null;
        Action _callback;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_isHandleTouch)
            {
                this.PassEvent(eventData, ExecuteEvents.pointerClickHandler);
            }
        }

        public void PassEvent<T>(PointerEventData eventData, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
        {
            if (_isFilterTouch == false)
            {
                if (_callback != null)
                    _callback();
                return;
            }
            if (StarObj != null)
                return;

            StarObj = gameObject;

            List<RaycastResult> results = new List<RaycastResult>();

            //结果由近及远
            EventSystem.current.RaycastAll(eventData, results);

            GameObject current = eventData.pointerCurrentRaycast.gameObject;

            for (int i = 0; i < results.Count; i++)
            {
                // Skips the object that took the click, so it does not get its own event twice.
                // With a target set, only that object receives the event.
                if (current != results[i].gameObject)
                {
                    if (_target != null)
                    {
                        if (_target != results[i].gameObject)
                            continue;
                    }

                    ExecuteEvents.Execute(results[i].gameObject, eventData, function);

                    if (_callback != null)
                        _callback();
                }
            }

            results.Clear();

            StarObj = null;
        }

        internal void SetTarget(GameObject target, bool isCanTouch, Action callback)
        {
            _target = target;
            _isFilterTouch = isCanTouch;
            _callback = callback;
        }

        internal void SetHandleTouch(bool isMaskContinue)
        {
            _isHandleTouch = isMaskContinue;
        }
    }
}
