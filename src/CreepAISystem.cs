/*
 * Drives creep movement speed with a state machine keyed by CreepAIStatus, and runs it only once
 * per OptimizeFixedTime of lock-step time rather than every tick. In Brownian, a creep regains
 * mana up to priEnergy and cruises; it switches to Normal once its mana reaches energyToRun and it
 * has a living target. In Normal, it spends mana each pass and runs at a speed taken from
 * priSpeedList plus a per-round bonus. It falls back to Brownian when its mana drops below
 * priEnergy or its target is gone. In both states a Taopao creep speeds up as its target comes
 * within NpcAccelerateDist.
 */
using System.Collections.Generic;
using Entitas;
using Config;
using LockStep;
using UnityEngine;

/// <summary>
/// Mutable per-creep AI state; status picks the state object that runs on the next pass.
/// </summary>
public class CreepAIParam
{
    public CreepAIStatus status;

    public float speed;
    public float time;
}

[Game]
public class CreepAIComponent : IComponent
{
    public CreepAIParam value;
}

public abstract class CreepAIState
{
    public abstract void Execute(GameEntity creep, CreepAIParam param);

    /// <summary>
    /// Stores the new status, then turns the Slow motion on when entering Brownian and off when
    /// entering Normal; the new state's logic first runs on the next AI pass.
    /// </summary>
    public void ChangeState(GameEntity creep, CreepAIStatus status, CreepAIParam param)
    {
        param.status = status;

        if (status == CreepAIStatus.Brownian)
        {
            FishRun.Utils.BattleUtils.ReplaceAinmatorMotion(creep, FishRun.AnimatorMotionType.Slow, true);
        }
        else if (status == CreepAIStatus.Normal)
        {
            FishRun.Utils.BattleUtils.ReplaceAinmatorMotion(creep, FishRun.AnimatorMotionType.Slow, false);
        }
    }
}

public class CreepBrownianState : CreepAIState
{
    private readonly Services _services;
    private readonly StatusContext _status;

    public CreepBrownianState()
    {
        // The states take Services and the status context from singletons rather than from the
        // system's constructor arguments.
        _services = Singleton<Services>.Instance;
        _status = Contexts.sharedInstance.status;
    }

    public override void Execute(GameEntity creep, CreepAIParam param)
    {
        NpcStruct npc = creep.creepStruct.value;

        float energy = creep.mana.value;

        // The switch is checked first, so a creep that switches on this pass neither recovers mana
        // nor gets a new speed until Normal runs.
        if (energy >= npc.energyToRun && creep.hasTarget && creep.target.value != null && !creep.target.value.isDead)
        {
            ChangeState(creep , CreepAIStatus.Normal , param);
        }
        else
        {
            // 游荡状态持续恢复
            if (creep.mana.value < npc.priEnergy)
            {
                // Scaled by OptimizeFixedTime because the AI runs once per that interval, not
                // every tick.
                _services.PropertyService.CreepManaChange(creep, npc.energyRecover * LockStepConst.OptimizeFixedTime);
            }

            if (creep.creepStatus.value == CreepStatus.Taopao && creep.hasTarget && creep.target.value != null && !creep.target.value.isDead)
            {
                // 追击速度变化
                float distance = Vector3.Distance(creep.position.value, creep.target.value.position.value);
                if (distance <= npc.NpcAccelerateDist)
                {
                    // The round bonus grows with gameTimeUniqueRound times GetChange(811) and is
                    // clamped to GetChange(812).
                    float defeatTime = _status.gameTimeUniqueRound.value * DGameUtil.GetChange(811);

                    if (defeatTime > DGameUtil.GetChange(812))
                    {
                        defeatTime = DGameUtil.GetChange(812);
                    }
                    float speed = npc.cruiseSpd + defeatTime;

                    // Example: NpcAccelerateDist 10, distance 4 and NPCAccelerateRadio 5 add (1 -
                    // 0.4) × 5 = 3; the full radio is added at distance 0 and nothing at the edge.
                    speed += (1 - distance / npc.NpcAccelerateDist) * npc.NPCAccelerateRadio;
                    creep.ReplaceSpeed(speed);
                }
                else
                {
                    creep.ReplaceSpeed(npc.cruiseSpd);
                }
            }
            else
            {
                creep.ReplaceSpeed(npc.cruiseSpd);
            }

        }
    }
}

public class CreepNormalState : CreepAIState
{
    private Services _services;
    private StatusContext _status;

    public CreepNormalState()
    {
        _services = Singleton<Services>.Instance;
        _status = Contexts.sharedInstance.status;
    }

    public override void Execute(GameEntity creep, CreepAIParam param)
    {
        NpcStruct npc = creep.creepStruct.value;

        float energy = creep.mana.value;
        
        if (energy < npc.priEnergy)
        {
            ChangeState(creep , CreepAIStatus.Brownian , param);
        }
        else if (!creep.hasTarget || creep.target.value == null || creep.target.value.isDead)
        {
            ChangeState(creep , CreepAIStatus.Brownian , param);
        }
        else
        {
            _services.PropertyService.CreepManaChange(creep, -npc.runEnergyReduce * LockStepConst.OptimizeFixedTime);
            float speed = npc.priSpeedList[_status.gameTimeIndex.value];
            // Unlike Brownian's bonus, this round bonus has no upper clamp.
            speed = speed + _status.gameTimeUniqueRound.value * DGameUtil.GetChange(807);
            if (creep.creepStatus.value == CreepStatus.Taopao)
            {
                float fDistance = Vector3.Distance(creep.position.value, creep.target.value.position.value);
                if (fDistance <= npc.NpcAccelerateDist)
                {
                    speed = speed + (1 - fDistance / npc.NpcAccelerateDist) * npc.NPCAccelerateRadio;
                    creep.ReplaceSpeed(speed);
                }
                else
                {
                    creep.ReplaceSpeed(speed);
                }
            }
            else
            {
                creep.ReplaceSpeed(speed);
            }
        }        
    }
}

public class CreepAISystem : IExecuteSystem
{
    private GameContext _game;
    private readonly IGroup<GameEntity> _npcs;

    private readonly Dictionary<CreepAIStatus, CreepAIState> _creepAIStates;

    public CreepAISystem(Contexts contexts, Services services)
    {
        _game = contexts.game;

        _npcs = _game.GetGroup(GameMatcher.AllOf(GameMatcher.CreepStruct, GameMatcher.CreepAI));

        _creepAIStates = new Dictionary<CreepAIStatus, CreepAIState>()
        {
            {CreepAIStatus.Brownian, new CreepBrownianState()},
            {CreepAIStatus.Normal, new CreepNormalState()},
        };
    } 

    /// <summary>
    /// Countdown until the next AI pass. With fixedTime 0.05 and OptimizeFixedTime 0.2, a pass
    /// resets it to 0.2 and the next ticks skip while it drains, so passes come about every fifth
    /// tick, depending on float rounding.
    /// </summary>
    float _mTime;

    public void Execute()
    {
        // 控制频率
        if (_mTime > 0)
        {
            _mTime -= LockStepConst.fixedTime;
            return;
        }

        if (_mTime <= 0f)
            _mTime = LockStepConst.OptimizeFixedTime;

        foreach (var item in _npcs)
        {
            // 如果当前生物已死
            if (item.isDead)
                continue;

    

            var param = item.creepAI.value;
            // The status is read fresh on each pass, which is how a ChangeState call takes effect.
            _creepAIStates[param.status].Execute(item, param);

        }
    }


}
