/*
 * Keeps a GameObject's transform and layer in step with an entity. InitView subscribes to the
 * entity's destroyed, position, rotation and layer events, caches the object and transform, and
 * copies the current values. Each later event is written straight to the transform or layer. A
 * flash coroutine toggles child renderers on a 0.6 second cycle. On destroy, flashing stops and
 * pooled children are recycled.
 */
using UnityEngine;

public class UView : MonoBehaviour, ECS.IView, IDestroyedListener, IPositionListener, IRotationListener, ILayerListener
{
    private GameObject _gameObject;
    private Transform _transform;
    private GameEntity _entity;

    private Renderer[] _renderer;

    private Coroutine handle;

    public UView()
    {
    }

    #region IView

    public void InitView(Contexts contexts, GameEntity entity)
    {
        entity.AddDestroyedListener(this);
        entity.AddPositionListener(this);
        entity.AddRotationListener(this);
        entity.AddLayerListener(this);

        // These fields must be set before the property setters below, because Layer, Position and
        // Rotation write through them.
        _gameObject = this.gameObject;
        _transform = this.transform;
        _entity = entity;

        Id = _entity.id.value;
        Layer = entity.layer.value;
        Position = entity.position.value;
        Rotation = entity.rotation.value;
    }

    public void OnDestroyed(GameEntity entity)
    {
        // Items get their renderers switched back on, so an item destroyed during an off phase of
        // the flash is not left hidden.
        if (entity.isItem)
        {
            SetRendererEnable(true);
        }
        StopFlash();
        // The true argument includes inactive children, so pooled objects under hidden children
        // are recycled too.
        var clears = GetComponentsInChildren<EZObjectPools.PooledObject>(true);
        if (clears != null && clears.Length > 0)
        {
            for (int a = 0; a < clears.Length; a++)
            {
                clears[a].ReCycleGameObject();
            }
        }
    }

    public void OnPosition(GameEntity entity, Vector3 value)
    {
        Position = value;
    }

    public void OnRotation(GameEntity entity, Quaternion value)
    {
        Rotation = value;
    }

    public void OnLayer(GameEntity entity, EnumLayer value)
    {
        Layer = value;
    }

    #endregion

    #region  Properties

    public int Id
    {
        get;
        set;
    }

    public bool Enabled
    {
        get
        {
            return _gameObject.activeSelf;
        }

        set
        {
            _gameObject.SetActive(value);
        }
    }

    public Vector3 Position
    {
        get
        {
            return _transform.position;
        }

        set
        {
            _transform.position = value;
        }
    }

    public Quaternion Rotation
    {
        get
        {
            return _transform.rotation;
        }

        set
        {
            _transform.rotation = value;
        }
    }

    public Vector3 Scale
    {
        get
        {
            return _transform.localScale;
        }

        set
        {
            _transform.localScale = value;
        }
    }

    public Transform Transform
    {
        get
        {
            return _transform;
        }
    }

    public EnumLayer Layer
    {
        get
        {
            return (EnumLayer)_gameObject.layer;
        }
        set
        {
            _gameObject.layer = (byte)value;
            // The same layer byte is also passed to ChangeLayerAll after the object's own layer is
            // set.
            Framework.Utils.ObjectUtil.ChangeLayerAll(_gameObject, (byte)value);
        }
    }

    public Renderer[] Currenderer
    {
        get
        {
            // Renderers are looked up once on first use, so children added later are not included.
            if (_renderer == null)
            {
                _renderer = GetComponentsInChildren<Renderer>();
            }
            return _renderer;
        }
    }
    #endregion

    /// <summary>
    /// 开启物体闪烁
    /// </summary>
    public void StartFlash()
    {
        if (handle != null)
        {
            // A running flash is stopped first so that two coroutines never toggle the same
            // renderers.
            StopCoroutine(handle);
        }
        handle = StartCoroutine(StartObjFlash());
    }

    /// <summary>
    /// 物体闪烁效果
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator StartObjFlash()
    {
        float time = 0;
        while (true)
        {
            // Uses Unity frame time rather than the lockstep step.
            time += Time.deltaTime;

            // In each 0.6 second cycle the renderers are off for the first 0.1 second. At time
            // 0.65 the remainder 0.05 hides them, and at 0.8 the remainder 0.2 shows them.
            SetRendererEnable(time % 0.6f > 0.1f);

            yield return 0;
        }
    }

    private void SetRendererEnable(bool isEnable)
    {
        if (Currenderer != null)
        {
            for (int i = 0; i < Currenderer.Length; i++)
            {
                Currenderer[i].enabled = isEnable;
            }
        }
    }

    /// <summary>
    /// 停止对象闪烁
    /// </summary>
    public void StopFlash()
    {
        if (handle != null)
        {
            // Stopping leaves the renderers in whatever state the last step set.
            StopCoroutine(handle);
        }
    }

    public void BindChild()
    {
    }


}
