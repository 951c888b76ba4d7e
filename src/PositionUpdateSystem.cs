/*
 * Each step, advances every entity that holds Movement and Position by its movement vector and
 * passes the result through CutOff5 before storing it. Movement is not cleared here, so the same
 * vector keeps being applied until another system replaces it, and dead entities are moved too.
 * CheckOverlap can push a candidate position out of a collider it sinks into.
 */
using Cactus;
using Entitas;
using UnityEngine;
using LockStep;
using FishRun.Utils;

public class PositionUpdateSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> _group;
    readonly GameContext _game;

    public PositionUpdateSystem(Contexts contexts)
    {
        _group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Movement,GameMatcher.Position));
        _game = contexts.game;
    }

    /// <summary>
    /// 计算移动 逻辑坐标的移动改变
    /// </summary>
    public void Execute()
    {
        foreach (var entity in _group.GetEntities())
        {
            var mv = entity.movement.value;
            var nextPos = entity.position.value + mv;
            BattleUtils.CutOff5(ref nextPos);
            // Replacing the position fires the Self event generated for PositionComponent.
            entity.ReplacePosition(nextPos);
        }
    }

    /// <summary>
    /// Places the detector at pos with its current rotation and asks ComputePenetration how deep it
    /// overlaps the target. On overlap, pos moves along the separation direction by that depth:
    /// offset (1, 0, 0) with distance 0.2 gives pos + (0.2, 0, 0). If a collider is missing or
    /// there is no overlap, pos comes back unchanged.
    /// </summary>
    private Vector3 CheckOverlap(CollisionData hitData, Vector3 pos)
    {
        var offset = Vector3.zero;
        float distance = 0;
        var detectCollider = hitData.detector.collider.value.Collider;
        var targetCollider = hitData.target.collider.value.Collider;
        if (detectCollider != null && targetCollider != null)
        {
            //计算穿透距离
            if (Physics.ComputePenetration(detectCollider,
                                           pos,
                                           detectCollider.transform.rotation,
                                           targetCollider,
                                           targetCollider.transform.position,
                                           targetCollider.transform.rotation,
                                           out offset,
                                           out distance
            ))
            {
                // A hit with zero distance and a zero point takes the separation direction as its
                // normal.
                if (hitData.distance == 0 && hitData.hitPoint == Vector3.zero)
                {
                    hitData.hitNormal = offset.normalized;
                }
                return pos + offset * distance;
            }
        }
        return pos;
    }
}
