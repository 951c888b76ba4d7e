/*
 * Uses physics box overlaps to find the trap each living creep touches, then applies the trap's
 * effect. It only runs once the accumulated fixed step time has used up its OptimizeFixedTime
 * budget. The trap effect credits mana to the trap's owner or to the nearest character when global
 * config 701 enables it, and sends a Battle.ManaChange notification for the local player. It also
 * lowers the per-level and total creep counters in GameController, plays a sound when the local
 * character is close, and marks the creep dead.
 */
using System;
using Cactus;
using Config;
using ECS;
using Entitas;
using FishRun;
using LockStep;
using UnityEngine;

public sealed class CreepDetectionSystem : IExecuteSystem
{
    readonly GameContext _gameContext;
    readonly Services _services;
    readonly StatusContext _status;
    readonly IGroup<GameEntity> _group;
    readonly IGroup<GameEntity> _players;
    readonly IPhysicsService _physicsService;

    bool isTrapMana;

    /// <summary>
    /// Reused output buffer for OverlapBox; only the first returned count of entries is read.
    /// </summary>
    readonly Collider[] _results = new Collider[16];

    private float _mTime = 0;

    public CreepDetectionSystem(Contexts contexts, Services services)
    {
        _gameContext = contexts.game;
        _services = services;
        _status = contexts.status;

        _group = _gameContext.GetGroup(GameMatcher.Creep);
        _players = _gameContext.GetGroup(GameMatcher.Character);
        _physicsService = services.PhysicsService;
        isTrapMana = Convert.ToInt32(AppFacade.DManager.DDataTableManager.GetGameGlobalConfig(701).param0) == 1;
    }

    public void Execute()
    {
        // Skips calls until the budget is used up, then sets it again and checks all creeps.
        if (_mTime > 0)
        {
            _mTime -= LockStepConst.fixedTime;
            return;
        }

        if (_mTime <= 0)
            _mTime = LockStepConst.OptimizeFixedTime;


        foreach (var nt in _group.GetEntities())
        {
            if (nt.isDead)
                continue;

            Vector3 position = nt.position.value;
            Quaternion quaternion = nt.rotation.value;
            Vector3 scale = nt.scale.value * 0.5f;
            int mask = 1 << 24;

            // The box is centred on the creep, uses half its scale as the half extents, follows
            // its rotation, and only hits layer 24.
            int size = _physicsService.OverlapBox(position, scale, _results, quaternion, mask);
            for (int i = 0; i < size; i++)
            {
                var collider = _results[i];
                var trigger = collider.GetComponent<ITrigger>();
                if (trigger == null)
                    continue;
                var view = collider.GetComponent<IView>();
                if (view == null)
                    continue;

                var e = _gameContext.GetEntityWithId(view.Id);
                // A collider counts only if its view maps to an entity whose own trigger component
                // is the same trigger found on the collider.
                if (e == null || !e.hasTrigger || e.trigger.value != trigger)
                    continue;

                Trigger(nt, e);
                // Only the first matching trap is handled for each creep.
                break;

            }
        }
    }

    private void Trigger(GameEntity creep, GameEntity trap)
    {
        if (trap.trapStatus.value == TrapStatus.Invalid)
            return;
        float creepTrapMana = creep.creepStruct.value.trapEnergy;

        // Same status rules as the distance-based trap check: Invalid returns early, None and
        // Belong become Eat, and Eat credits its target or the nearest character.
        if (trap.trapStatus.value == TrapStatus.None)
        {
            if (isTrapMana)
            {
                var player2 = GetDistPlayer(creep);
                UpdatePlayerMana(player2, creepTrapMana);
            }
            trap.ReplaceTrapStatus(TrapStatus.Eat);
        }
        else if (trap.trapStatus.value == TrapStatus.Belong)
        {
            trap.ReplaceTrapStatus(TrapStatus.Eat);
            UpdatePlayerMana(trap.targetId.value, creepTrapMana);
        }
        else if (trap.trapStatus.value == TrapStatus.Eat)
        {
            if (trap.targetId.value > 0)
            {
                UpdatePlayerMana(trap.targetId.value, creepTrapMana);
            }
            else if (isTrapMana)
            {
                var player2 = GetDistPlayer(creep);
                UpdatePlayerMana(player2, creepTrapMana);
            }
        }

        // Level 1 and 2 have their own counters; every other level lowers Creep3Count, and each
        // counter is kept from going below 0.
        if (creep.level.value == 1)
        {
            GameController.Instance.Creep1Count--;
            if (GameController.Instance.Creep1Count < 0)
                GameController.Instance.Creep1Count = 0;
        }
        else if (creep.level.value == 2)
        {
            GameController.Instance.Creep2Count--;
            if (GameController.Instance.Creep2Count < 0)
                GameController.Instance.Creep2Count = 0;
        }
        else
        {
            GameController.Instance.Creep3Count--;
            if (GameController.Instance.Creep3Count < 0)
                GameController.Instance.Creep3Count = 0;
        }

        // The sound plays only if the local player controls a character within 50 units (full 3D
        // distance) of the creep.
        if (_gameContext.localPlayer.value.hasControlledCharacter)
        {
            if (!creep.isDead && Vector3.Distance(_gameContext.localPlayer.value.controlledCharacter.value.position.value, creep.position.value) <= 50)
            {
                MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_systemtrapfall);

            }
        }
        creep.isDead = true;
        GameController.Instance.creepCount--;
    }

    private void UpdatePlayerMana(int playerid, float mana)
    {
        var player = _gameContext.GetEntityWithPlayerId(playerid);
        if (player.hasControlledCharacter)
        {
            UpdatePlayerMana(player.controlledCharacter.value, mana);
        }
    }

    private void UpdatePlayerMana(GameEntity player, float mana)
    {
        if (player != null && !player.isDead)
        {
            Services.Instance.PropertyService.ManaChange(player, mana);
            // Only the local player's mana gain is sent to the UI as a notification carrying the
            // amount.
            if (player.owner.value.isLocal)
            {
                AppFacade.SendNotification("Battle.ManaChange", mana);
            }
        }
        else
        {
            Debug.LogError(" e ,player wei null");
        }

    }

    /// <summary>
    /// Finds the nearest living character using the squared 3D distance; it returns null if none is
    /// alive, and then UpdatePlayerMana logs an error.
    /// </summary>
    private GameEntity GetDistPlayer(GameEntity creep)
    {
        float dist = float.MaxValue;
        GameEntity player = null;
        foreach (var i in _players)
        {
            if (i.isDead)
                continue;

            var diff = i.position.value - creep.position.value;
            float sqrMag = diff.sqrMagnitude;
            if (sqrMag < dist)
            {
                dist = sqrMag;
                player = i;
            }

        }

        return player;
    }
}
