/*
 * Binds a UI object to a game entity. It follows the entity's position and recycles its pooled
 * children when the entity is destroyed. InitEyeBall must run before any event arrives, because it
 * registers both listeners and caches the RectTransform.
 */
using Entitas;
using UnityEngine;
using Debuger;
using Crystal;
using EZObjectPools;
using FishRun;

namespace FishRun {
	public class EyeBall : MonoBehaviour, IPositionListener , IDestroyedListener {
		private GameEntity _entity;
		
		private RectTransform _transform;

		public void InitEyeBall(Contexts contexts, GameEntity entity) {
			entity.AddDestroyedListener(this);
			entity.AddPositionListener(this);

			_entity = entity;
			// The cast gives null if the object is not a UI RectTransform, and then OnPosition
			// cannot run.
			_transform = transform as RectTransform;
		}

		public void OnDestroyed(GameEntity entity)
		{
			// Passing true includes inactive children, so hidden pooled objects are returned to
			// their pools too.
			var PooledObjs = GetComponentsInChildren<PooledObject>(true);
			if (PooledObjs != null && PooledObjs.Length > 0)
			{
				for (int i = 0; i < PooledObjs.Length; i++)
				{
					PooledObjs[i].ReCycleGameObject();
				}
			}

		}

		public void OnPosition(GameEntity entity, Vector3 value)
		{
		   _transform.anchoredPosition3D = value;
		}

		public void SetEnable(bool isEnable)
		{
			gameObject.SetActive(isEnable);
		}


	}
}
