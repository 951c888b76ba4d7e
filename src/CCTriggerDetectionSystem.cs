/*
 * Each step, finds what every live rigidbody entity touches and applies the gameplay effect of
 * each contact. An OverlapBox built from half the entity's scale gathers colliders on the monster,
 * item, cheese and sensor layers. Each collider is matched back to a live game entity through its
 * IView id and its ITrigger, and Trigger then hands it to the creep, cheese, item or trap handler.
 * Touching a creep either lets the body eat it for mana or lets the creep bite, and a shield soaks
 * bite damage first. Three bite-sound cooldowns are shared by all bodies and tick down after the
 * overlap pass.
 */
using System.Collections.Generic;
using Entitas;
using ECS;
using UnityEngine;
using FishRun.Utils;
using DrariRia;
using FishRun;

/// <summary>
/// 对CC碰撞的检测系统
/// </summary>
public class CCTriggerDetectionSystem : IExecuteSystem
{
    readonly Services _services;
    readonly GameContext _gameContext;
    readonly IGroup<GameEntity> _group;
    readonly List<GameEntity> _buffer;
    readonly IPhysicsService _physicsService;
    readonly ITriggerService _triggerService;
    /// <summary>
    /// Player table row read once in the constructor; TriggerCreep uses its death threshold and
    /// TriggerCheese its cheese reward.
    /// </summary>
    DPlayerStruct _playerStruct;
    /// <summary>
    /// Scratch holder for the touched creep's config row, overwritten by each TriggerCreep call.
    /// </summary>
    NpcStruct _npcStruct;
    /// <summary>
    /// Sixteen slots, reused for every body's query so no array is allocated per step.
    /// </summary>
    private readonly Collider[] _results = new Collider[16];

    List<TriggerData> _dataList = new List<TriggerData>();
    List<TriggerData> _tmpList = new List<TriggerData>(4);
    /// <summary>
    /// 狼伤害间隔时间
    /// </summary>
    float _langJianGe = -1;
    /// <summary>
    /// 包子伤害间隔时间
    /// </summary>
    float _baoziJianGe = -1;
    /// <summary>
    /// 狮子伤害间隔时间
    /// </summary>
    float _shiziJianGe = -1;

    /// <summary>
    /// Every entity with a Rigidbody component acts as a detecting body; the group stays live, so
    /// bodies created later are picked up.
    /// </summary>
    public CCTriggerDetectionSystem(Contexts contexts, Services services)
    {
        _gameContext = contexts.game;
        _services = services;
        _group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Rigidbody));
        _buffer = new List<GameEntity>();
        _physicsService = services.PhysicsService;
        _triggerService = services.TriggerService;
        _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
    }

    public void Execute()
    {
        // GetEntities fills the reused buffer, so the loop walks a snapshot that is not disturbed
        // when handlers change components.
        foreach (var playerEntity in _group.GetEntities(_buffer))
        {
            if (playerEntity.isDead)
            {
                continue;
            }

            var center = playerEntity.position.value;
            var rot = playerEntity.rotation.value;
            // OverlapBox takes half extents, so a scale of (2, 1, 2) gives a box reaching 1 unit
            // either side of the centre on x and z.
            var size = playerEntity.scale.value * 0.5f;
            int layerMask = (int)PhysicsLayer.Monster |
                              (int)PhysicsLayer.Item |
                              (int)PhysicsLayer.Cheese |
                              (int)PhysicsLayer.Sensor;

            var count = _physicsService.OverlapBox(center, size, _results, rot, layerMask);
            for (int i = 0; i < count; i++)
            {
                var collider = _results[i];

                var trigger = collider.GetComponent<ITrigger>();
                if (trigger == null)
                {
                    continue;
                }
                var view = collider.GetComponent<IView>();
                if (view == null)
                {
                    continue;
                }
                var otherEntity = _gameContext.GetEntityWithId(view.Id);
                // The collider's ITrigger must be the very object stored on the entity; a view id
                // that leads to an entity without a Trigger component, or with a different
                // trigger, is ignored.
                if (otherEntity == null || !otherEntity.hasTrigger || otherEntity.trigger.value != trigger)
                {
                    continue;
                }
                // Checked per hit because an earlier handler in this same step, possibly for
                // another body, may already have marked the entity dead; two bodies on one cheese
                // therefore collect it only once.
                if (otherEntity.isDead)
                {
                    continue;
                }
                Trigger(playerEntity, otherEntity);
            }
        }

        // -1 means the cooldown is idle. A started cooldown of 0.5 falls by the frame time each
        // step, so at 60 frames per second it reaches zero after about 30 steps and returns to -1,
        // letting that bite sound play again. It is always set to exactly -1, so the float
        // comparison holds.
        if (_langJianGe != -1)
        {
            _langJianGe -= Time.deltaTime;
            if (_langJianGe <= 0)
            {
                _langJianGe = -1;
            }
        }
        if (_baoziJianGe != -1)
        {
            _baoziJianGe -= Time.deltaTime;
            if (_baoziJianGe <= 0)
            {
                _baoziJianGe = -1;
            }
        }
        if (_shiziJianGe != -1)
        {
            _shiziJianGe -= Time.deltaTime;
            if (_shiziJianGe <= 0)
            {
                _shiziJianGe = -1;
            }
        }

    }

    private void RecoverColor(GameEntity entity)
    {
    }
    /// <summary>
    /// Lowers the live-creep tally for the creep's level and keeps each per-level count at zero or
    /// above; a level other than 1, 2 or 3 changes only the total. The total creepCount is lowered
    /// on every call with no floor.
    /// </summary>
    private void SubCount(GameEntity entity)
    {
        if (entity.level.value == 1)
        {
            GameController.Instance.Creep1Count--;
            if (GameController.Instance.Creep1Count <= 0)
            {
                GameController.Instance.Creep1Count = 0;
            }
        }
        else if (entity.level.value == 2)
        {
            GameController.Instance.Creep2Count--;
            if (GameController.Instance.Creep2Count <= 0)
            {
                GameController.Instance.Creep2Count = 0;
            }
        }
        else if (entity.level.value == 3)
        {
            GameController.Instance.Creep3Count--;
            if (GameController.Instance.Creep3Count <= 0)
            {
                GameController.Instance.Creep3Count = 0;
            }
        }
        GameController.Instance.creepCount--;

    }
    /// <summary>
    /// The flags are tested in this order and only the first match is handled, so an entity flagged
    /// both creep and cheese counts as a creep; one with none of the four flags is ignored.
    /// </summary>
    private void Trigger(GameEntity cc, GameEntity detector)
    {
        if (detector.isCreep)
        {
            TriggerCreep(cc, detector);
        }
        else if (detector.isCheese)
        {
            TriggerCheese(cc, detector);
        }
        else if (detector.isItem)
        {
            TriggerItem(cc, detector);
        }
        else if (detector.isTrap)
        {
            TriggerTrap(cc, detector);
        }
    }

    private void TriggerCreep(GameEntity cc, GameEntity creep)
    {
        if (creep.isDead)
        {
            return;
        }
        // A creep that has just bitten carries the stopTime set below and is skipped while that
        // value stays above zero, so a single creep does not bite on every step.
        if (creep.delayToClear.value > 0)
        {
            return;
        }
        _npcStruct = creep.creepStruct.value;
        // The body eats the creep when its mana is strictly above priEnergy or when it is a
        // firebrand; mana exactly equal to priEnergy leads to a bite instead.
        if (cc.mana.value > _npcStruct.priEnergy || cc.isFirebrand)
        {
            var mana = _npcStruct.impactIncreese;
            SubCount(creep);
            _services.PropertyService.ManaChange(cc, mana);
            creep.isDead = true;
        }
        else
        {
            // This branch also lets the body take the creep, but the reward is counterEnergy
            // rather than impactIncreese.
            if (creep.conterMana.value == -1)//人走了反方向
            {
                var mana = _npcStruct.counterEnergy;
                _services.PropertyService.ManaChange(cc, mana);
                creep.isDead = true;
                SubCount(creep);
                RecoverColor(creep);
            }
            else
            {
                // Holding the creep back with stopTime and switching its status keeps the guard
                // above from triggering a second bite right away.
                creep.ReplaceDelayToClear(_npcStruct.stopTime);
                creep.ReplaceCreepStatus(CreepStatus.Xiaohua);
                BattleUtils.ReplaceAinmatorMotion(creep, AnimatorMotionType.Bite, true);
                BattleUtils.ReplaceAinmatorMotion(cc, AnimatorMotionType.Injure, true);


                // Damage is the configured impact plus a level-based extra from GetDamageArg, and
                // it is passed to ManaChange negated.
                var mana = _npcStruct.impactReduce + DGameUtil.GetDamageArg(creep.level.value);
                // The shield absorbs damage first. With damage 10 and shield 4, the shield drops
                // to 0 and 6 mana is lost; with shield 15 it drops to 5, no mana is lost and no
                // notification is sent.
                if (cc.hasShield)
                {
                    var shield = cc.shield.value;
                    if (mana >= shield)
                    {
                        cc.ReplaceShield(0);
                        mana -= shield;
                        _services.PropertyService.ManaChange(cc, -mana);
                        // Only a body owned by the local player posts the mana-change
                        // notification.
                        if (cc.owner.value.isLocal)
                        {
                            AppFacade.SendNotification("Battle.ManaChange", -mana);
                        }
                    }
                    else
                    {
                        cc.ReplaceShield((int)(shield - mana));
                    }
                }
                else
                {
                    _services.PropertyService.ManaChange(cc, -mana);
                    if (cc.owner.value.isLocal)
                    {
                        AppFacade.SendNotification("Battle.ManaChange", -mana);
                    }
                }

                // Read after the damage above, so the bite that takes mana to or below the death
                // threshold plays the death sound.
                if (cc.mana.value <= _playerStruct.deathEnergy)
                {
                    MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_playerbitedie, true, true, 1);
                }

                // Each level has its own cooldown shared by every body, so several bites from one
                // level within 0.5 seconds play a single sound.
                if (creep.level.value == 1)//犬
                {
                    if (_langJianGe == -1)
                    {
                        MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_npcwolfbite, false, true, 1);
                        _langJianGe = 0.5f;
                    }
                }
                else if (creep.level.value == 2)//豹
                {
                    if (_baoziJianGe == -1)
                    {
                        MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_npccheetahbite, false, true, 1);
                        _baoziJianGe = 0.5f;
                    }
                }
                else if (creep.level.value == 3)//狮
                {
                    if (_shiziJianGe == -1)
                    {
                        MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_npclionbite, false, true, 1);
                        _shiziJianGe = 0.5f;
                    }
                }
                // Add or Replace is picked by presence because Entitas refuses to add a component
                // the entity already holds.
                if (!creep.hasAddMana)
                {
                    creep.AddAddMana(-1);
                }
                else
                {
                    creep.ReplaceAddMana(-1);
                }
                creep.ReplaceConterID(0);

                RecoverColor(creep);
            }
        }
    }

    /// <summary>
    /// The cheese is marked dead so that later hits in the same step skip it; the reward is the
    /// player table's itemEnergy, and cheeseCount is lowered with no floor.
    /// </summary>
    private void TriggerCheese(GameEntity cc, GameEntity cheese)
    {
        cheese.isDead = true;
        _services.PropertyService.ManaChange(cc, _playerStruct.itemEnergy);
        GameController.Instance.cheeseCount--;
    }

    /// <summary>
    /// Marks the item dead and lowers ItemCount for its config id before any buff, so every item
    /// type is consumed even when none of the branches below matches. Param1 goes to the buff as
    /// given.
    /// </summary>
    private void TriggerItem(GameEntity cc, GameEntity item)
    {
        item.isDead = true;
        var itemData = item.itemConfig.value;
        GameController.Instance.ItemCount[itemData.Id]--;

        if (itemData.ItemType == Config.ItemType.SpeedUp)
        {
            _services.BuffService.AddBuff(cc, 0, BuffType.SpeedUp, itemData.Param1);
        }
        else if (itemData.ItemType == Config.ItemType.SuperCheese)
        {
            _services.BuffService.AddBuff(cc, 0, BuffType.AddMana, itemData.Param1);
        }
        else if (itemData.ItemType == Config.ItemType.NoAxe)
        {
            _services.BuffService.AddBuff(cc, 0, BuffType.NoAxe, itemData.Param1);
        }
        else if (itemData.ItemType == Config.ItemType.Shield)
        {
            _services.BuffService.AddBuff(cc, 0, BuffType.Shield, itemData.Param1);
        }
        else if (itemData.ItemType == Config.ItemType.Firebrand)
        {
            _services.BuffService.AddBuff(cc, 0, BuffType.Firebrand, itemData.Param1);
        }
        else if (itemData.ItemType == Config.ItemType.AOEAxe)
        {
            // AOEAxe needs the body's axe flag; without it the item falls back to a mana buff with
            // the same Param1.
            if (cc.axe.value)
            {
                _services.BuffService.AddBuff(cc, 0, BuffType.AOEAxe, itemData.Param1);
            }
            else
            {
                _services.BuffService.AddBuff(cc, 0, BuffType.AddMana, itemData.Param1);
            }
        }
    }
    /// <summary>
    /// Claims the trap for the body's owning player: a Normal trap, or one that belongs to a
    /// different player id, is set to Belong with this player as its target. A trap already held by
    /// this player, or in any other status, is left as it is.
    /// </summary>
    private void TriggerTrap(GameEntity cc, GameEntity trap)
    {
        if(trap.trapStatus.value == Cactus.TrapStatus.Normal 
            || (trap.trapStatus.value == Cactus.TrapStatus.Belong && trap.targetId.value != cc.owner.value.playerId.value))
        {
            trap.ReplaceTrapStatus(Cactus.TrapStatus.Belong);
            trap.ReplaceTargetId(cc.owner.value.playerId.value);
        }
    }
}
