/*
 * Once every five calls, checks each living creep against traps by squared x/z distance and lets
 * the first trap within range kill it. A trap in the Invalid status is ignored; any other status
 * kills the creep and lowers its counter through DGameUtil.SubCount. Mana is credited to the
 * player stored on the trap, or, when global config 701 enables it, to the nearest living
 * character. Credit for a player id goes to that player's controlled character.
 */
using System;
using Cactus;
using Config;
using Entitas;
using LockStep;
using UnityEngine;

public sealed class CreepDetection2System : IExecuteSystem
{
    readonly GameContext _gameContext;
    readonly Services _services;
    readonly StatusContext _status;
    readonly IGroup<GameEntity> _creeps;
    readonly IGroup<GameEntity> _players;
    readonly IGroup<GameEntity> _traps;

    bool isTrapMana;

    private int ExeTime;
    private readonly int Limit = 4;//每5帧才执行一次

    public CreepDetection2System(Contexts contexts, Services services)
    {
        _gameContext = contexts.game;
        _services = services;
        _status = contexts.status;

        // Excludes Dead creeps, so a creep killed by a trap leaves the group while Execute runs;
        // that is why the loop uses a GetEntities snapshot.
        _creeps = _gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.Creep).NoneOf(GameMatcher.Dead));
        _players = _gameContext.GetGroup(GameMatcher.Character);
        _traps = _gameContext.GetGroup(GameMatcher.Trap);
        // True only when param0 of global config 701 converts to 1; it turns on mana for the
        // nearest character when the trap has no owner.
        isTrapMana = Convert.ToInt32(AppFacade.DManager.DDataTableManager.GetGameGlobalConfig(701).param0) == 1;
    }

    public void Execute()
    {
        if (ExeTime > 0)
        {
            ExeTime--;
            return;
        }
        ExeTime = Limit;
        foreach (var creep in _creeps.GetEntities())
        {
            if (creep.isDead)
                continue;

            Vector3 pos1 = creep.position.value;
            foreach (var j in _traps)
            {
                // Squared threshold 4, a radius of 2 units on the x/z plane.
                if (Distance(ref pos1, ref j.position.value) < 4)
                {
                    TriggerTrap(creep, j);
                    break;
                }
            }
        }
    }
    float Distance(ref Vector3 pos1, ref Vector3 pos2)
    {
        float a = pos1.x - pos2.x;
        float b = pos1.z - pos2.z;
        return a * a + b * b;
    }

    private void TriggerTrap(GameEntity creep, GameEntity trap)
    {
        // An Invalid trap leaves the creep alive and unchanged.
        if (trap.trapStatus.value == TrapStatus.Invalid)
            return;
        float creepTrapMana = creep.creepStruct.value.trapEnergy;

        // An unowned trap becomes Eat; a Belong trap becomes Eat and credits its owner; an Eat
        // trap keeps crediting a positive targetId, or else the nearest character when enabled.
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
        // Every status except Invalid reaches this point, so the creep is counted down and killed
        // even when no one gets mana.
        DGameUtil.SubCount(creep);
        creep.isDead = true;
    }


    /// <summary>
    /// Looks up the player entity by id and credits its controlled character; a player without one
    /// gets nothing.
    /// </summary>
    private void UpdatePlayerMana(int playerid, float mana)
    {
        var player = _gameContext.GetEntityWithPlayerId(playerid);
        if (player.hasControlledCharacter)
        {
            UpdatePlayerMana(player.controlledCharacter.value, mana);
        }
    }

    /// <summary>
    /// A null or dead character gets no mana and an error is logged instead.
    /// </summary>
    private void UpdatePlayerMana(GameEntity player, float mana)
    {
        if (player != null && !player.isDead)
        {
            Services.Instance.PropertyService.ManaChange(player, mana);
        }
        else
        {
            Debug.LogError(" e ,player wei null");
        }
    }

    /// <summary>
    /// Finds the nearest living character using the squared 3D distance, height included; it
    /// returns null when every character is dead.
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
