/*
 * Sweeps a box along each rigidbody entity's facing, as far as its speed, and stores the nearest
 * hit whose surface faces the sweep as HitData. Newly struck targets also get their Movement
 * changed through PhysicsHelper. CheckHit filters hits with HitInvalidCheck, builds records with
 * CreateCollisionData and orders them with DistanceSort. _results and _dataList are shared scratch
 * space reused for every entity.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 物理探测系统
/// </summary>
public class PhysicsDetectionSystem : IExecuteSystem, ISystem
{
    GameContext _gameContext;

    IGroup<GameEntity> _group;

    List<GameEntity> _buffer;

    /// <summary>
    /// 检测结果缓存
    /// </summary>
    readonly RaycastHit[] _results = new RaycastHit[16];

    private List<CollisionData> _dataList = new List<CollisionData>();
    private List<CollisionData> _tmpList = new List<CollisionData>(4);

    private readonly IPhysicsService _physicsService;

    public PhysicsDetectionSystem(Contexts contexts, Services services)
    {
        _gameContext = contexts.game;
        _group = contexts.game.GetGroup(GameMatcher.Rigidbody);
        _buffer = new List<GameEntity>();

        _physicsService = services.PhysicsService;

    }

    public void Execute()
    {
        // Iterates a copy held in _buffer, so component changes made during the loop can't disturb
        // the enumeration.
        foreach (var e in _group.GetEntities(_buffer))
        {
            CollisionData data = CheckHit(e);
            // A step with no forward hit removes any HitData left from earlier steps.
            if (data is null)
            {
                if (e.hasHitData)
                    e.RemoveHitData();
            }
            else
                e.ReplaceHitData(data);
        }

    }

    /// <summary>
    /// Needs position, rotation, scale, facing, speed, id and hitRecords on the entity, though the
    /// group only requires Rigidbody; returns null when nothing valid is hit.
    /// </summary>
    private CollisionData CheckHit(GameEntity e)
    {
        CollisionData retData = null;

        Vector3 pos = e.position.value;
        Quaternion rot = e.rotation.value;
        Vector3 scale = e.scale.value * 0.5f;

        Vector3 dir = e.facing.value.normalized;
        float dis = e.speed.value;

        if (_dataList.Count > 0)
            _dataList.Clear();

        int layerMask = 1 << 20;
        int hitCount = _physicsService.BoxCast(pos, scale, dir, _results, rot, dis, layerMask);

        for (int i = 0; i < hitCount; i++)
        {
            var hitData = _results[i];
            var detectTarget = HitInvalidCheck(e, hitData);
            if (detectTarget is null)
                continue;
            _dataList.Add(CreateCollisionData(e, detectTarget, hitData, dir));
        }

        if (_dataList.Count == 0)
            return retData;

        if (_dataList.Count > 1)
            _dataList.Sort(DistanceSort);

        // An exact float tie keeps the earlier entry. Entries whose distances truncate to the same
        // sort key can come in either order, though, so a later one with a smaller float distance
        // also passes and replaces the result.
        float maxDis = float.MaxValue;
        for (int j = 0; j < _dataList.Count; j++)
        {
            CollisionData info = _dataList[j];
            if (!info.targetIsForward)
                continue;
            if (info.distance < maxDis)
            {
                // A target already in hitRecords still becomes the result and bounds the rest,
                // but does not get its movement changed again.
                maxDis = info.distance;
                if (!e.hitRecords.value.Contains(info.target))
                {
                    // Replace adds Movement when it is missing, so a target without Movement
                    // receives a zero vector.
                    PhysicsHelper.CalculateCollision(info.detector, info.target, info, out var e1, out var e2);
                    info.detector.ReplaceMovement(e1);
                    info.target.ReplaceMovement(e2);
                }
                // Because later entries are farther, the first forward hit stays the result.
                retData = info;
            }
        }

        return retData;
    }

    private GameEntity HitInvalidCheck(GameEntity caster, RaycastHit hitData)
    {
        if (!caster.hasView)
            return null;

        // Hits reporting a zero normal are dropped, since targetIsForward could never be true for
        // them.
        if (hitData.normal == Vector3.zero)
            return null;

        var viewComponent = hitData.transform.GetComponent<ECS.IView>();
        if (viewComponent is null)
            return null;
        if (viewComponent.Id == caster.id.value)
            return null;

        GameEntity entity = _gameContext.GetEntityWithId(viewComponent.Id);
        if (entity is null)
            return null;

        return entity;
    }

    /// <summary>
    /// 碰撞数据
    /// </summary>
    private CollisionData CreateCollisionData(GameEntity detector, GameEntity target, RaycastHit hitData, Vector3 dir)
    {
        // targetIsForward holds when the normal opposes the sweep: dir (1,0,0) with normal
        // (-1,0,0) gives dot -1, so true; a normal of (1,0,0) gives dot 1, so false.
        CollisionData data = new CollisionData
        {
            detector = detector,
            target = target,
            hitPoint = hitData.point,
            distance = hitData.distance,
            centroid = detector.position.value,
            hitNormal = hitData.normal,
            hitDir = dir,
            targetIsForward = Vector3.Dot(dir, hitData.normal) < 0,
            textcoord = hitData.textureCoord
        };

        return data;
    }

    /// <summary>
    /// 距离排序
    /// </summary>
    private int DistanceSort(CollisionData item1, CollisionData item2)
    {
        int compare = 0;
        // Distances are scaled by 10000 and truncated, so 1.23451 and 1.23454 both become 12345
        // and compare equal.
        int p1 = (int)(10000 * item1.distance);
        int p2 = (int)(10000 * item2.distance);
        if (p1 > p2)
            compare = 1;
        else if (p1 < p2)
            compare = -1;
        return compare;
    }

}
