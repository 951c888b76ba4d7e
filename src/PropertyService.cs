/*
 * Applies additive mana and mass changes to game entities, found by id or passed in directly.
 * Character mana is clamped between the player table's death and max energy. Creep mana has no
 * clamp, and the creep is marked dead once its mana falls to its NPC limit. The player row is read
 * on first use and then cached.
 */
using Entitas;
using UnityEngine;
using FishRun;

public class PropertyService : Service
{
    private BattleSetting _battleSetting;
    private DPlayerStruct _playerStruct;

    public PropertyService(Contexts contexts) : base(contexts)
    {
        
    }

    private BattleSetting battleSetting
    {
        get
        {
            if (_battleSetting == null)
            {
                _battleSetting = _contexts.game.battleConfig.value;
            }
            return _battleSetting;
        }
    }

    private DPlayerStruct playerStruct
    {
        get
        {
            if (_playerStruct == null)
            {
                _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
            }
            return _playerStruct;
        }
    }

    /// <summary>
    /// Unknown ids, and entities that are neither characters nor creeps, are ignored.
    /// </summary>
    public void ManaChange(int targetId, float value)
    {
        var target = _contexts.game.GetEntityWithId(targetId);
        if (target == null)
        {
            return;
        }

        if (target.isCharacter)
        {
            ManaChange(target, value);
        }
        else if (target.isCreep)
        {
            CreepManaChange(target, value);
        }
    }

    public void ManaChange(GameEntity e, float value)
    {
        if (e != null && e.hasMana)
        {
            var newValue = e.mana.value + value;
            // With deathEnergy 0 and maxEnergy 100, a mana of 90 plus 20 becomes 100.
            newValue = Mathf.Clamp(newValue, playerStruct.deathEnergy, playerStruct.maxEnergy);
            // ReplaceMana runs only on a real change, so a clamped no-op fires no replace event.
            if (newValue != e.mana.value)
            {
                e.ReplaceMana(newValue);
            }
        }
    }

    public void CreepManaChange(GameEntity e, float value)
    {
        if (e != null && e.hasMana)
        {
            var newValue = e.mana.value + value;
            if (newValue != e.mana.value)
            {
                e.ReplaceMana(newValue);
                NpcStruct config = e.creepStruct.value;
                // The creep dies once new mana is at or below NPCLimitMana: with a limit of 10,
                // mana 15 minus 6 gives 9 and marks it dead.
                if(config.NPCLimitMana >= newValue)
                {
                    e.isDead = true;
                    DGameUtil.SubCount(e);
                }
            }
        }
    }

    public void MassChange(int targetId, float value)
    {
        // A null result from an unknown id is handled by the overload's null check.
        var target = _contexts.game.GetEntityWithId(targetId);
        MassChange(target, value);
    }

    public void MassChange(GameEntity e, float value)
    {
        if (e != null && e.hasMass)
        {
            var newValue = e.mass.value + value;
            // Mass never goes below zero: 3 plus -5 becomes 0.
            newValue = Mathf.Max(newValue, 0);
            if (newValue != e.mass.value)
            {
                e.ReplaceMass(newValue);
            }
        }
    }

    public void HpChange(GameEntity e, float value)
    {

    }

    public void HPRecoverChange(GameEntity e,float value)
    {

    }

}
