// Stand-in for the Unity engine (headless): Component, Behaviour and MonoBehaviour (coroutines, Invoke).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public Component()
        {
            _gameObject = PlayerLoopCore.ConstructingFor;
        }

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject?.transform;

        internal override string GetObjectName() => _gameObject == null ? base.GetObjectName() : _gameObject.name;

        internal override void SetObjectName(string value)
        {
            if (_gameObject == null)
            {
                base.SetObjectName(value);
            }
            else
            {
                _gameObject.name = value;
            }
        }

        public bool CompareTag(string tag) => _gameObject.CompareTag(tag);
        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => _gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => _gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        // Switching it sends OnEnable/OnDisable to an awake MonoBehaviour on an active object.
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    if (this is MonoBehaviour mb)
                    {
                        PlayerLoopCore.OnEnabledChanged(mb);
                    }
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && _gameObject != null && _gameObject.activeInHierarchy;
        internal void SetEnabledSilently(bool value) => m_Enabled = value;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;
        internal bool _enableSent;
        internal bool _registered;

        // Runs the routine to its first yield now; fails (null) on an inactive object, like Unity.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            return CoroutineRunner.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine) => CoroutineRunner.Stop(this, routine);
        public void StopAllCoroutines() => CoroutineRunner.StopAll(this);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => CoroutineRunner.AddInvoke(this, methodName, time, repeatRate);
    }
}
