/*
 * Each step, sweeps a 2D box from every live character along its facing, one step's travel on the
 * Plyaer layer, and pairs the character with the first other character the sweep validly hits.
 * Paired entities are recorded so that neither is swept or paired again in the same step, and each
 * pair goes to AddForce. Casting position and scale to Vector2 drops z, so the sweep works on the
 * x-y plane.
 */
using System.Collections.Generic;
using Entitas;
using ECS;
using UnityEngine;
using LockStep;
using Designs;

public class Physics2DCollideSystem : IExecuteSystem
{
    GameContext _gameContext;
    readonly IGroup<GameEntity> _group;
    readonly List<GameEntity> _buffer;
    readonly Physics2DService _physics2DService;
    readonly BuffService _buffService;
    private int _count;
    /// <summary>
    /// Holds up to four hits per sweep and is reused for every character.
    /// </summary>
    private RaycastHit2D[] _results = new RaycastHit2D[4];
    /// <summary>
    /// Each pairing adds two entries. The array starts with room for ten pairings per frame and
    /// grows when more are needed.
    /// </summary>
    private GameEntity[] _processedEntities = new GameEntity[20];

    public Physics2DCollideSystem(Contexts contexts, Services services)
    {
        _gameContext = contexts.game;
        _group = _gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.Character));
        _buffer = new List<GameEntity>();
        _physics2DService = services.Physics2DService;
        _buffService = services.BuffService;
    }

    public void Execute()
    {
        // Resetting the count forgets the previous step's pairs; IsProcessed ignores old array
        // entries past _count.
        _count = 0;
        foreach (var playerEntity in _group.GetEntities(_buffer))
        {
            if (playerEntity.isDead)
            {
                continue;
            }

            // A character already paired as the target of an earlier sweep this step is not swept
            // again.
            if (IsProcessed(playerEntity))
            {
                continue;
            }

            var origin = (Vector2)playerEntity.position.value;
            var size = (Vector2)playerEntity.scale.value * 0.5f;
            var angle = playerEntity.angle.value;
            var direction = playerEntity.facing.value.normalized;
            // One step of travel: speed 4 with a step of 0.05 sweeps 0.2 units ahead.
            var distance = playerEntity.speed.value * LockStepConst.fixedTime;
            var layerMask = (int)PhysicsLayer.Plyaer;
            var count = _physics2DService.BoxCast(origin, size, angle, direction, _results, distance, layerMask);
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

                    // With ten pairs recorded _count is 20, so an eleventh pair needs 22 slots and
                    // the array doubles to 40.
                    if (_count + 2 > _processedEntities.Length)
                    {
                        System.Array.Resize(ref _processedEntities, _processedEntities.Length * 2);
                    }

                    _processedEntities[_count++] = playerEntity;
                    _processedEntities[_count++] = invalidOther;
                    // Only the first valid hit is paired, so each caster forms at most one pair
                    // per step.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the hit entity when the hit counts and null otherwise. A hit is rejected if the
    /// caster has no view, the hit has a zero normal, or the collider has no IView. It is also
    /// rejected if it is the caster's own collider, which a sweep on the same layer can return, if
    /// the entity is missing or dead, or if both sides have already lost control.
    /// </summary>
    private GameEntity HitInvalidCheck(GameEntity caster, RaycastHit2D hitData)
    {
        if (!caster.hasView)
        {
            return null;
        }
        if (hitData.normal == Vector2.zero)
        {
            return null;
        }

        var view = hitData.transform.GetComponent<IView>();
        if (view == null)
        {
            return null;
        }

        if (view.Id == caster.id.value)
        {
            return null;
        }

        var otherEntity = _gameContext.GetEntityWithId(view.Id);
        if (otherEntity == null || otherEntity.isDead)
        {
            return null;
        }

        if (caster.isLostControl && otherEntity.isLostControl)
        {
            return null;
        }

        return otherEntity;
    }

    private void AddForce(GameEntity caster, GameEntity target, RaycastHit2D hitData)
    {
    }

    /// <summary>
    /// Linear scan over this step's recorded entities, two per pair.
    /// </summary>
    private bool IsProcessed(GameEntity e)
    {
        for (int i = 0; i < _count; i++)
        {
            if(_processedEntities[i] == e)
            {
                return true;
            }
        }
        return false;
    }
}
