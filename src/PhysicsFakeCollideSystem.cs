/*
 * Each step, sweeps a 3D box from every live character that has a collider, along its facing on
 * the ground plane, for one step's travel on the Plyaer layer. The character is paired with the
 * first other character that the sweep validly hits. Each pair is knocked apart: both sides get a
 * hit direction and a half-second LostControl buff, and MoveSystem moves entities flagged
 * LostControl by hitDir. Paired entities are recorded so that neither is swept or paired again in
 * the same step.
 */
using System.Collections.Generic;
using Cactus;
using Entitas;
using ECS;
using UnityEngine;
using LockStep;
using DrariRia;
using FishRun;

public class PhysicsFakeCollideSystem : IExecuteSystem
{
    readonly GameContext _gameContext;
    readonly IGroup<GameEntity> _group;
    readonly List<GameEntity> _buffer;
    readonly IPhysicsService _physicsService;
    readonly BuffService _buffService;
    private int _count;
    /// <summary>
    /// Four hit slots per sweep, reused for every character.
    /// </summary>
    private RaycastHit[] _results = new RaycastHit[4];
    /// <summary>
    /// This starts with room for ten pairings per frame and grows when needed, since each pairing adds two entries.
    /// </summary>
    private GameEntity[] _processedEntities = new GameEntity[20];

    public PhysicsFakeCollideSystem(Contexts contexts, Services services)
    {
        _gameContext = contexts.game;
        _group = _gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.Character, GameMatcher.Collider));
        _buffer = new List<GameEntity>();
        _physicsService = services.PhysicsService;
        _buffService = services.BuffService;
    }

    public void Execute()
    {
        // Resetting the count forgets the previous step's pairs; entries past _count are ignored.
        _count = 0;
        foreach (var playerEntity in _group.GetEntities(_buffer))
        {
            if (playerEntity.isDead)
            {
                continue;
            }

            // A character already paired as an earlier sweep's target this step is skipped.
            if(IsProcessed(playerEntity))
            {
                continue;
            }

            var origin = playerEntity.position.value;
            var rot = playerEntity.rotation.value;
            var size = playerEntity.scale.value * 0.5f;
            // The 2D facing (x, y) becomes the ground direction (x, 0, y).
            var direction = new Vector3(playerEntity.facing.value.normalized.x, 0, playerEntity.facing.value.normalized.y);
            // One step of travel: speed 4 with a step of 0.05 gives a 0.2 unit sweep.
            var distance = playerEntity.speed.value * LockStepConst.fixedTime;
            var layerMask = (int)PhysicsLayer.Plyaer;
            // rot turns the box to match the character's rotation.
            var count = _physicsService.BoxCast(origin, size, direction, _results, rot, distance, layerMask);
            for (int i = 0; i < count; i++)
            {
                var hitData = _results[i];
                var invalidOther = HitInvalidCheck(playerEntity, hitData);
                if (invalidOther != null)
                {
                    if (IsProcessed(invalidOther))
                    {
                        continue;
                    }

                    AddForce(playerEntity, invalidOther, hitData);

                    // With ten pairs recorded _count is 20; an eleventh pair needs 22 slots, so
                    // the array doubles to 40.
                    if (_count + 2 > _processedEntities.Length)
                    {
                        System.Array.Resize(ref _processedEntities, _processedEntities.Length * 2);
                    }

                    _processedEntities[_count++] = playerEntity;
                    _processedEntities[_count++] = invalidOther;
                    // Only the first valid hit is paired, giving each caster at most one pair per
                    // step.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the hit entity when the hit counts and null otherwise, rejecting casters without a
    /// view, zero-normal hits, colliders without an IView, the caster's own collider, missing or
    /// dead entities, and pairs where both sides have already lost control.
    /// </summary>
    private GameEntity HitInvalidCheck(GameEntity caster, RaycastHit hitData)
    {
        if(!caster.hasView)
        {
            return null;
        }
        if (hitData.normal == Vector3.zero)
        {
            return null;
        }

        var view = hitData.transform.GetComponent<IView>();
        if (view == null)
        {
            return null;
        }

        if(view.Id == caster.id.value)
        {
            return null;
        }

        var otherEntity = _gameContext.GetEntityWithId(view.Id);
        if(otherEntity == null|| otherEntity.isDead)
        {
            return null;
        }

        if(caster.isLostControl && otherEntity.isLostControl)
        {
            return null;
        }

        return otherEntity;
    }

    /// <summary>
    /// Each side is pushed away from the other at the other side's speed, so a fast target knocks a
    /// slow caster back hard.
    /// </summary>
    private void AddForce(GameEntity caster, GameEntity target, RaycastHit hitData)
    {
        var setting = GameController.Instance.GetBattleSetting();

        // Only x and z are used, so a difference in height does not tilt the push.
        var pos1 = new Vector2(caster.position.value.x, caster.position.value.z);
        var pos2 = new Vector2(target.position.value.x, target.position.value.z);
        // Caster at (0, 0) and target at (3, 4) give dir (0.6, 0.8); with target speed 5 and
        // caster speed 2 the caster's hitDir is (-3, -4) and the target's is (1.2, 1.6).
        // Coinciding positions give a zero dir and so zero pushes.
        var dir = (pos2 - pos1).normalized;
        var duration = 0.5f;

        var sum = caster.mass.value + target.mass.value;
        var targetSpeed = target.speed.value;
        caster.ReplaceHitDir(-dir * targetSpeed);
        _buffService.AddBuff(caster, 0, BuffType.LostControl, duration);

        var casterSpeed = caster.speed.value;
        target.ReplaceHitDir(dir * casterSpeed);
        _buffService.AddBuff(target, 0, BuffType.LostControl, duration);
    }

    /// <summary>
    /// Linear scan over this step's recorded entities, two per pair.
    /// </summary>
    private bool IsProcessed(GameEntity e)
    {
        for (int i = 0; i < _count; i++)
        {
            if (_processedEntities[i] == e)
            {
                return true;
            }
        }
        return false;
    }
}
