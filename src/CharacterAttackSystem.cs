/*
 * Resolves an axe swing when an entity gains AxeAttack. It starts the attacker's attack cooldown,
 * spends its axe mana, clears the trigger and then picks targets inside the attacker's range
 * sector. In PVP mode, other living characters do not take damage here: they get an
 * AxeDelayAttack, which CharacterDelayAttackSystem resolves later. Creeps are handled at once:
 * they are killed or drained and stunned, and the kills pay mana back to the attacker. Without the
 * AOE flag only a single nearest target is used. The creep chosen as nearest also picks the kill
 * or hit sound.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using Config;
using LockStep;


public class CharacterAttackSystem : ReactiveSystem<GameEntity>
{

    private readonly GameContext _game;
    private readonly Services _services;

    private readonly IGroup<GameEntity> _players;
    private readonly IGroup<GameEntity> _npcs;

    /// <summary>
    /// Player config row "1" is read once and supplies axe cooldown, mana cost, delay time and
    /// creep damage.
    /// </summary>
    private readonly DPlayerStruct _playerStruct;

    public CharacterAttackSystem(Contexts contexts, Services services) : base(contexts.game)
    {
        _game = contexts.game;
        _services = services;
        _players = _game.GetGroup(GameMatcher.Character);
        _npcs = _game.GetGroup(GameMatcher.Creep);

        _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AxeAttack);
    }

    protected override bool Filter(GameEntity entity)
    {
        // Dead attackers are dropped here and keep their AxeAttack flag, because only Execute
        // clears it.
        return !entity.isDead;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        for (int i = 0; i < entities.Count; i++)
        {
            GameEntity entity = entities[i];
            // The cooldown and the mana cost below are applied before targets are chosen, so a
            // swing that hits nothing still pays both.
            _services.BuffService.AddBuff(entity, 0, BuffType.AttackCD, _playerStruct.axeUseCD);
            _services.PropertyService.ManaChange(entity , - _playerStruct.axeMana);
            // Clearing the flag lets a later set to true add the component again and fire the
            // collector.
            entity.isAxeAttack = false;
            this.ExecuteAttack(entity);
        }
    }

    private void ExecuteAttack(GameEntity entity)
    {
        GameEntity maxTarget = null;
        List<GameEntity> targetList = new List<GameEntity>();

        // Holds a squared distance and is shared by the player and creep passes, so a creep must
        // be nearer than the nearest player to become maxTarget.
        float maxDistance = float.MaxValue;

        if (FishRun.GameConsts.playMode == FishRun.PlayMode.PVP)
        {
            foreach (var target in _players)
            {
                if (target.isDead)
                    continue;

                // 自杀
                if (target == entity)
                    continue;

                var distance = IsInAttackRange(entity.position.value, target.position.value, entity.facing.value,
                    entity.axeAttackRange.maxDist , entity.axeAttackRange.minDist,entity.axeAttackRange.angle);

                if (entity.isAOEAxe && distance != float.MaxValue)
                {
                    targetList.Add(target);
                }

                // Out-of-range targets return float.MaxValue, which never beats the starting
                // value, so maxTarget stays null when nothing is in range.
                if (distance < maxDistance)
                {
                    maxDistance = distance;
                    maxTarget = target;
                }
            }

            if (targetList.Count == 0 && maxTarget != null)
            {
                targetList.Add(maxTarget);
            }

            for (int i = 0; i < targetList.Count; i++)
            {
                // The delayed hit records the attacker's and the target's player ids plus
                // AxeDelayTime; CharacterDelayAttackSystem counts it down and resolves it.
                entity.ReplaceAxeDelayAttack(entity.owner.value.playerId.value, targetList[i].owner.value.playerId.value
                     , _playerStruct.AxeDelayTime);
                
                Debug.LogErrorFormat(" ==>  player 1 {0} , player2 {1}   time = {2}",entity.owner.value.playerId.value, targetList[i].owner.value.playerId.value , SingletonMono<LockStepManager>.Instance.BattleTime);
            }
        }
        

        // Set only when a creep beats every earlier candidate; it is used only to choose sounds.
        GameEntity targetNpc = null;

        // 玩家的伤刀需要延时，npc则不需要 

        foreach (var target in _npcs)
        {
            if (target.isDead)
                continue;

            var distance = IsInAttackRange(entity.position.value, target.position.value, entity.facing.value,
                entity.axeAttackRange.maxDist, entity.axeAttackRange.minDist, entity.axeAttackRange.angle);

            if (entity.isAOEAxe && distance != float.MaxValue)
            {
                targetList.Add(target);
            }

            if (distance < maxDistance)
            {
                maxDistance = distance;
                maxTarget = target;
                targetNpc = target;
            }
        }

        // targetList can still hold players from the PVP pass; the next loop skips them and
        // only reads creep components on creeps.
        if (targetList.Count == 0 && maxTarget != null)
        {
            targetList.Add(maxTarget);
        }

        // Mana earned from every creep in targetList adds up here and is granted in one call after
        // the loop.
        float addMana = 0;

        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i].isCharacter)
                continue;

            // A Fansha creep with runawayStopTime remaining dies outright and pays counterEnergy;
            // any other creep loses AxedamageForNPC mana instead.
            if (targetList[i].creepStatus.value == CreepStatus.Fansha && targetList[i].runawayStopTime.value > 0)
            {
                targetList[i].isDead = true;
                NpcStruct npc = targetList[i].creepStruct.value;
                addMana += npc.counterEnergy;
            }
            else
            {
                NpcStruct npc = targetList[i].creepStruct.value;
                // The mana loss is applied before isDead is read below.
                _services.PropertyService.CreepManaChange(targetList[i], -_playerStruct.AxedamageForNPC);
                
                // NPC死了直接加能量即可
                if (targetList[i].isDead)
                {
                    addMana += npc.impactIncreese;
                }
                else
                {
                    // A creep that survives gets DelayToClear set to its stopTime, is switched to
                    // Xiaohua status and is set to the Stand motion.
                    targetList[i].ReplaceDelayToClear(npc.stopTime);
                    targetList[i].ReplaceCreepStatus(CreepStatus.Xiaohua);

                    FishRun.Utils.BattleUtils.ReplaceAinmatorMotion(targetList[i], FishRun.AnimatorMotionType.Stand, true);
                }
            }
        }

      
        // Applied even when addMana is 0, for example when only players were targeted.
        _services.PropertyService.ManaChange(entity, addMana);

        // Only the local player's UI is told about the gain; a remote attacker's mana changes
        // without a notification.
        if (entity.owner.value.isLocal)
        {
            AppFacade.SendNotification("Battle.ManaChange" , addMana);
        }

        // The AOE flag lasts for one swing only; for the local character the UI is told to reset
        // the axe colour.
        if (entity.isAOEAxe)
        {
            entity.isAOEAxe = false;

            if (entity.isCharacter && entity.owner.value.isLocal)
            {
                AppFacade.SendNotification("Battle_Change_Axe_Color" , false);
            }
        }

        // Levels 1 to 3 each have a kill sound pair; only levels 2 and 3 have hit sounds, and
        // other levels play nothing.
        if (targetNpc != null)
        {
            if (targetNpc.isDead)
            {
                // npc 死亡时 死亡声音
                if (targetNpc.level.value == 1)
                {
                    MonoSingleton<FishRun.AudioManager>.instance.PlayEffect(FishRun.AudioEnum.Common_playeraxewolfkill, true, true, 1f);
                    MonoSingleton<FishRun.AudioManager>.instance.PlayEffect(FishRun.AudioEnum.Common_npcwolfbekilled, false, true, 1f);
                }
                else if (targetNpc.level.value == 2)
                {
                    MonoSingleton<FishRun.AudioManager>.instance.PlayEffect(FishRun.AudioEnum.Common_playeraxecheetahkill, true, true, 1f);
                    MonoSingleton<FishRun.AudioManager>.instance.PlayEffect(FishRun.AudioEnum.Common_npccheetahbekilled, false, true, 1f);
                }
                else if (targetNpc.level.value == 3)
                {
                    MonoSingleton<FishRun.AudioManager>.instance.PlayEffect(FishRun.AudioEnum.Common_playeraxelionkill, true, true, 1f);
                    MonoSingleton<FishRun.AudioManager>.instance.PlayEffect(FishRun.AudioEnum.Common_npclionbekilled, false, true, 1f);
                }
            }
            else
            {
                if (targetNpc.level.value == 1)
                {
                    // 狼暂时不存在受击音效
                }
                else if (targetNpc.level.value == 2)
                {
                    MonoSingleton<FishRun.AudioManager>.instance.PlayEffect(FishRun.AudioEnum.Common_npccheetahbehit, false, true, 1f);
                }
                else if (targetNpc.level.value == 3)
                {
                    MonoSingleton<FishRun.AudioManager>.instance.PlayEffect(FishRun.AudioEnum.Common_npclionbehit, false, true, 1f);
                }
            }
        }

    }

    /// <summary>
    /// Works on the XZ plane and ignores height. The target must be between minDist and maxDist
    /// away and within angle degrees of dir on either side, so the sector is 2×angle wide;
    /// otherwise float.MaxValue is returned. Example: offset (3, 4), facing (1, 1), maxDist 6,
    /// minDist 1, angle 45 gives a squared distance of 25, which lies in 1..36, and an angle of
    /// about 8.1°, so 25 is returned.
    /// </summary>
    private float IsInAttackRange(Vector3 selfPos, Vector3 targetPos, Vector2 dir, float maxDist, float minDist, float angle)
    {

        var vec = new Vector2(targetPos.x - selfPos.x, targetPos.z - selfPos.z);

        var sqrMagnitude = vec.sqrMagnitude;
        if (sqrMagnitude > maxDist * maxDist
            || sqrMagnitude < minDist * minDist
            || Vector2.Angle(vec, dir) > angle)
        {
            return float.MaxValue;
        }

        return sqrMagnitude;
    }
}
