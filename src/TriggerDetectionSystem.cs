/*
 * Finds which trigger volumes each rigidbody entity overlaps and queues the results. For every
 * Rigidbody entity it overlaps a box and keeps only colliders that belong to a registered trigger
 * entity. For each of those it appends a TriggerData to that trigger entity's RawTriggerData list.
 * TriggerProcessSystem later turns these lists into Enter, Stay and Exit events.
 */
using UnityEngine;
using Entitas;
using System.Collections.Generic;

/// <summary>
/// 触发器探测系统
/// </summary>
public class TriggerDetectionSystem : IExecuteSystem, ISystem
{
    GameContext _gameContext;

    IGroup<GameEntity> _group;

    List<GameEntity> _buffer;

    /// <summary>
    /// 检测结果缓存
    /// </summary>
    readonly Collider[] _results = new Collider[16];

    private List<TriggerData> _dataList = new List<TriggerData>();
    private List<TriggerData> _tmpList = new List<TriggerData>(4);

    private readonly IPhysicsService _physicsService;
    private readonly ITriggerService _triggerService;

    public TriggerDetectionSystem(Contexts contexts, Services services)
    {
        _gameContext = contexts.game;
        _group = contexts.game.GetGroup(GameMatcher.Rigidbody);
        _buffer = new List<GameEntity>();

        _physicsService = services.PhysicsService;
        _triggerService = services.TriggerService;
    }

    public void Execute()
    {
        foreach (var e in _group.GetEntities(_buffer))
        {
            _dataList.Clear();
            _tmpList.Clear();

            Vector3 pos = e.position.value;
            Quaternion rot = e.rotation.value;
            Vector3 scale = e.scale.value * 0.5f;       // 由象限推出真实检测盒子的一半确定

            int layerMask = 1 << 20 | 1 << 21 | 1 << 25;           // 检测层级Layer

            // _results is shared by all entities and holds 16 colliders, so overlaps past 16
            // cannot be stored in it.
            int hitCount = _physicsService.OverlapBox(pos, scale, _results, rot, layerMask);

            Debug.Log(hitCount);

            for (int i = 0; i < hitCount; i++)
            {
                var target = _results[i];
                // A collider counts only if it carries both ITrigger and IView and maps to an
                // entity by view id, and that entity's Trigger is this very ITrigger and it has a
                // RawTriggerData list.
                var trigger = target.GetComponent<ITrigger>();
                if (trigger is null)
                {
                    continue;
                }
                var viewComponent = target.GetComponent<ECS.IView>();
                if (viewComponent is null)
                {
                    continue;
                }
                GameEntity triggerEntity = _gameContext.GetEntityWithId(viewComponent.Id);
                if (triggerEntity is null)
                {
                    continue;
                }

                if (!triggerEntity.hasTrigger)
                {
                    continue;
                }
                if (triggerEntity.trigger.value != trigger)
                {
                    continue;
                }

                if (!triggerEntity.hasRawTriggerData)
                {
                    continue;
                }

                // detectorId is the trigger entity's id, and targetId is the overlapping rigidbody
                // entity, the key TriggerProcessSystem records by.
                TriggerData triggerData = new TriggerData
                {
                    detectorId = viewComponent.Id,
                    targetId = e.id.value,
                };

                triggerEntity.rawTriggerData.value.Add(triggerData);
            }
        }
    }

    private int Sort(TriggerData item1, TriggerData item2)
    {
        return item1.targetId - item2.targetId;
    }
}
