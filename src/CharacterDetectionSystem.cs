/*
 * Checks, once every five calls, each living character against nearby cheeses, traps, items and
 * creeps on the ground plane, and applies what touching each one does. Each character picks up at
 * most one cheese, one trap and one item per run, but can touch every creep in range. Touching
 * changes character mana, shields and buffs through the shared Services, and changes
 * GameController's cheese and item counters. A claimed trap stores the claiming player's id, which
 * the creep detection systems later read to credit that player.
 */
using Entitas;
using LockStep;
using UnityEngine;
using Config;
using FishRun;
using ECS;
using Cactus;
using FishRun.Utils;

/// <summary>
/// 角色 检测碰撞 系统
/// </summary>
public sealed class CharacterDetectionSystem : IExecuteSystem
{
    readonly Services _services;
    readonly GameContext _gameContext;
    readonly StatusContext _status;
    readonly IGroup<GameEntity> _players;
    readonly IGroup<GameEntity> _cheeses;
    readonly IGroup<GameEntity> _items;
    readonly IGroup<GameEntity> _npcs;
    readonly IGroup<GameEntity> _traps;
    /// <summary>
    /// Player config row "1"; only its itemEnergy is read here, as the mana gained per cheese.
    /// </summary>
    DPlayerStruct _playerStruct;

    /// <summary>
    /// Countdown of runs left to skip; starting at 0 makes the first call do the check.
    /// </summary>
    private int ExeTime;
    private readonly int Limit = 4;//每5帧才执行一次

    public CharacterDetectionSystem(Contexts contexts, Services services)
    {
        _gameContext = contexts.game;
        _services = services;

        //取出需要的实体集合
        _players = contexts.game.GetGroup(GameMatcher.Character);
        _cheeses = contexts.game.GetGroup(GameMatcher.Cheese);
        _items = contexts.game.GetGroup(GameMatcher.Item);
        // Excludes Dead creeps, so marking a creep dead in TriggerCreep removes it from this group
        // while the loop is running.
        _npcs = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Creep).NoneOf(GameMatcher.Dead));
        _traps = contexts.game.GetGroup(GameMatcher.Trap);

        _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
    }

    public void Execute()
    {
        if (ExeTime > 0)
        {
            ExeTime--;
            return;
        }
        ExeTime = Limit;
        foreach (var i in _players)
        {
            if (i.isDead) continue;

            Vector3 pos1 = i.position.value;
            foreach (var j in _cheeses)
            {
                if (j.isDead) continue;
                // Distance returns a squared length, so 30 means a radius of about 5.48 units on
                // the x/z plane.
                if (Distance(ref pos1, ref j.position.value) < 30)
                {
                    TriggerCheese(i, j);
                    break;
                }
            }
            foreach (var j in _traps)
            {
                // Squared threshold 20, a radius of about 4.47 units; traps are not filtered by
                // isDead.
                if (Distance(ref pos1, ref j.position.value) < 20)
                {
                    TriggerTrap(i, j);
                    break;
                }
            }
            foreach (var j in _items)
            {
                if (j.isDead) continue;
                if (Distance(ref pos1, ref j.position.value) < 30)
                {
                    TriggerItem(i, j);
                    break;
                }
            }
            // Iterates a snapshot because TriggerCreep can mark creeps dead, which removes them
            // from _npcs during the loop.
            foreach (var j in _npcs.GetEntities())
            {
                if (j.isDead) continue;
                // No break here, so one character can eat or be bitten by several creeps in a
                // single run.
                if (Distance(ref pos1, ref j.position.value) < 30)
                    TriggerCreep(i, j);
            }

        }
    }

    /// <summary>
    /// Squared distance on the x/z plane, ignoring height; e.g. offsets (3, 4) give 25, so callers
    /// compare against squared radii.
    /// </summary>
    float Distance(ref Vector3 pos1, ref Vector3 pos2)
    {
        float a = pos1.x - pos2.x;
        float b = pos1.z - pos2.z;
        return a * a + b * b;
    }

    void TriggerCreep(GameEntity cc, GameEntity creep)
    {
        // A creep whose delayToClear is still positive is digesting an earlier bite and cannot
        // interact again until it runs out.
        if (creep.isDead || creep.delayToClear.value > 0) return;

        NpcStruct npcConfigDTO = creep.creepStruct.value;

        // The character wins if its mana is above the creep's priEnergy or it has firebrand; it
        // then gains impactIncreese and the creep dies.
        if (cc.mana.value > npcConfigDTO.priEnergy || cc.isFirebrand)
        {
            ///角色吃野怪地刺，等待一会消失 
            float impactIncreese = npcConfigDTO.impactIncreese;
            DGameUtil.SubCount(creep);//减少野怪计数
            _services.PropertyService.ManaChange(cc, impactIncreese);
            creep.isDead = true;
            Debug.LogError("   3 Character ====> creep is Die , id = " + creep.id.value);
        }
        else
        {
            // A conterMana of -1 makes the creep die and gives the character counterEnergy, added
            // with whatever sign the config holds.
            if (creep.conterMana.value == -1)
            {
                float impactReduce = npcConfigDTO.counterEnergy;
                _services.PropertyService.ManaChange(cc, impactReduce);
                creep.isDead = true;
                Debug.LogErrorFormat("   4 Character====> creep is Die , id = {0} , pos = [{1} ,{2}]", creep.id.value, creep.position.value.x, creep.position.value.z);
                DGameUtil.SubCount(creep);
            }
            else
            {
                // Otherwise the creep bites: it waits stopTime, and the Xiaohua status makes
                // CreepMoveSystem set its movement to zero.
                creep.ReplaceDelayToClear(npcConfigDTO.stopTime);
                creep.ReplaceCreepStatus(CreepStatus.Xiaohua);
                FishRun.Utils.BattleUtils.ReplaceAinmatorMotion(creep, AnimatorMotionType.Bite, true);
                FishRun.Utils.BattleUtils.ReplaceAinmatorMotion(cc, AnimatorMotionType.Injure, true);

                // The shield absorbs the damage first, e.g. damage 10 with shield 4 leaves shield
                // 0 and takes 6 mana; with shield 15 it leaves shield 5 and takes no mana.
                int damage = (int)npcConfigDTO.impactReduce + DGameUtil.GetDamageArg(creep.level.value);
                if (cc.hasShield)
                {
                    int shield = cc.shield.value;
                    if (damage >= shield)
                    {
                        cc.ReplaceShield(0);
                        damage -= shield;
                        _services.PropertyService.ManaChange(cc, -damage);
                    }
                    else
                    {
                        cc.ReplaceShield(shield - damage);
                    }
                }
                else
                {
                    _services.PropertyService.ManaChange(cc, -damage);
                }
                // Sets AddMana to -1 with Add or Replace depending on whether the component
                // exists, then resets the creep's ConterID to 0.
                if (!creep.hasAddMana)
                    creep.AddAddMana(-1f);
                else
                    creep.ReplaceAddMana(-1f);

                creep.ReplaceConterID(0);
            }
        }
    }

    /// <summary>
    /// Gives the character the configured itemEnergy and lowers the global cheese count, which
    /// CheeseSystem also lowers when a cheese expires.
    /// </summary>
    void TriggerCheese(GameEntity cc, GameEntity cheese)
    {
        cheese.isDead = true;
        _services.PropertyService.ManaChange(cc, _playerStruct.itemEnergy);
        GameController.Instance.cheeseCount--;
    }

    void TriggerItem(GameEntity cc, GameEntity item)
    {
        item.isDead = true;
        var itemdto = item.itemConfig.value;

        // Lowers the per-Id item counter; the key is the item's config Id, so it must already be
        // in ItemCount.
        GameController.Instance.ItemCount[itemdto.Id] -= 1;
        // Each item type maps to the buff of the same name with Param1 as its value; any other
        // type is consumed without giving a buff.
        if (itemdto.ItemType == ItemType.SpeedUp)
        {
            _services.BuffService.AddBuff(cc, 0, BuffType.SpeedUp, itemdto.Param1);
        }
        else if (itemdto.ItemType == ItemType.SuperCheese)
        {
            _services.BuffService.AddBuff(cc, 0, BuffType.AddMana, itemdto.Param1);
        }
        else if (itemdto.ItemType == ItemType.NoAxe)
        {
            _services.BuffService.AddBuff(cc, 0, BuffType.NoAxe, itemdto.Param1);
        }
        else if (itemdto.ItemType == ItemType.Shield)
        {
            _services.BuffService.AddBuff(cc, 0, BuffType.Shield, itemdto.Param1);
        }
        else if (itemdto.ItemType == ItemType.Firebrand)
        {
            _services.BuffService.AddBuff(cc, 0, BuffType.Firebrand, itemdto.Param1);
        }
    }

    void TriggerTrap(GameEntity cc, GameEntity trap)
    {
        // Claims the trap for the character's owning player when it is unowned, or owned by
        // another player; a trap already owned by this player, or in any other status, is left as
        // it is.
        if (trap.trapStatus.value == TrapStatus.None ||
            (trap.trapStatus.value == TrapStatus.Belong && trap.targetId.value != cc.owner.value.playerId.value))
        {
            trap.ReplaceTrapStatus(TrapStatus.Belong);
            trap.ReplaceTargetId(cc.owner.value.playerId.value);
        }
    }
}
