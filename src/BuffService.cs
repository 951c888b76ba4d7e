/*
 * Central entry point for buffs. It builds one executor per BuffType by reflection, applies
 * instant buffs at once, and stores duration buffs as entities in the target's buff container
 * keyed by type, so a target holds at most one buff of each type. Buff entities record target,
 * source, type, elapsed time and duration. The add, tick and remove hooks forward to the executor
 * matching the buff's type.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using System;
using Framework.Reflection;

public class BuffService : Service
{

    /// <summary>
    /// One executor per BuffType. Types with no executor are still stored as entities but get no
    /// hooks.
    /// </summary>
    Dictionary<BuffType, BuffExecutor> executors = new Dictionary<BuffType, BuffExecutor>();

    public BuffService(Contexts contexts)
        : base(contexts)
    {
        List<Type> executorTypes = Singleton<ReflectionManager>.Instance.GetTypes(typeof(BuffExecutor));
        foreach (Type executorType in executorTypes)
        {
            // Each executor needs a public parameterless constructor; Dictionary.Add throws if two
            // executors return the same BuffType.
            BuffExecutor executor = Activator.CreateInstance(executorType) as BuffExecutor;
            executors.Add(executor.GetBuffType(), executor);
        }
    }

    public void AddBuff(GameEntity target, int source, int buffId)
    {
        BuffStruct buffConfig = AppFacade.DManager.DDataTableManager.GetBuffStruct(buffId);
        if (buffConfig == null)
        {
            Debug.LogErrorFormat("buffId:{0}添加失败", buffId);
            return;
        }
        // Uses the configured duration. For an instant buff, this value is what gets passed on as
        // the parameter.
        AddBuff(target, source, buffConfig, buffConfig.Duration);
    }
    public void AddBuff(GameEntity target, int source, BuffType buffType, float duration)
    {
        BuffStruct buffConfig = AppFacade.DManager.DDataTableManager.GetBuffStruct(buffType);
        if (buffConfig == null)
        {
            Debug.LogErrorFormat("buffId:{0}添加失败", buffType);
            return;
        }
        // The caller's duration replaces the configured one, but whether the buff is instant is
        // still decided by config.Duration.
        AddBuff(target, source, buffConfig, duration);
    }
    private void AddBuff(GameEntity target, int source, BuffStruct config, float duration)
    {
        if (target.isDead)
        {//死亡不添加
            return;
        }
        //瞬间buff
        if (config.Duration <= 0)
        {
            AddInstantBuff(target, config, duration);
        }
        //持续类buff
        else
        {
            AddDurationBuf(target, source, config, duration);
        }
    }
    private void AddInstantBuff(GameEntity target, BuffStruct config, float param)
    {
        // Only AddMana has an instant effect; other instant types do nothing.
        if (config.BuffType == BuffType.AddMana)
        {
            // A non-zero parameter wins over the configured amount. For example, AddBuff by ID
            // with Duration 0 passes 0 here, so BuffParams[0] is used.
            if (param != 0)
            {
                Services.Instance.PropertyService.ManaChange(target, param);
            }
            else
            {
                Services.Instance.PropertyService.ManaChange(target, config.BuffParams[0]);
            }
        }
    }

    private void AddDurationBuf(GameEntity target, int source, BuffStruct config, float duration)
    {
        // Targets without a buff container cannot hold duration buffs and are skipped silently.
        if (!target.hasBuffContainer)
        {
            return;
        }
        var container = target.buffContainer.value;

        //结束互斥标签
        List<BuffType> exBuffs = config.ExcludeBuffType;
        if (exBuffs != null)
        {
            // Excluded buffs are only flagged expired here, not removed. If the list names this
            // buff's own type, the existing one is flagged first and then reused below.
            for (int i = 0; i < exBuffs.Count; i++)
            {
                if (container.ContainsKey(exBuffs[i]))
                {
                    container[exBuffs[i]].isExpired = true;
                }
            }
        }

        if (container.ContainsKey(config.BuffType))
        {
            var _buff = container[config.BuffType];
            if (!_buff.isExpired)
            {
                // A live buff of the same type is fully removed first: executor hook, container
                // entry, and entity flagged destroyed. Without removing the entry, container.Add
                // below would throw on the duplicate key.
                OnBuffRemove(_buff, true);
            }
            else
            {
                // An already expired buff of this type gets its time reset to 0, its expired flag
                // cleared, and is kept. No new entity is created.
                _buff.ReplaceTime(0);
                _buff.isExpired = false;
                return;
            }
        }
        var buff = this._contexts.game.CreateEntity();
        //add component
        buff.isBuff = true;
        buff.AddTarget(target);
        buff.AddSource(source);
        buff.AddBuffType(config.BuffType);
        buff.AddTime(0f);
        buff.AddDuration(duration);
        // The executor runs before the entity enters the container, and it skips its hook if the
        // target is dead.
        OnBuffAdd(buff);
        container.Add(config.BuffType, buff);
    }
    /// <summary>
    /// Only flags the buff expired; the entity stays in the container and is not destroyed here.
    /// Returns true only when a buff of this type is present.
    /// </summary>
    public bool RemoveBuff(GameEntity target, BuffType buffType)
    {
        if (target == null || target.isDead || !target.hasBuffContainer)
        {
            return false;
        }
        var containder = target.buffContainer.value;

        if (containder.ContainsKey(buffType))
        {
            containder[buffType].isExpired = true;
            return true;
        }
        return false;
    }

    public void OnBuffAdd(GameEntity buff)
    {
        BuffExecutor executor;
        if (executors.TryGetValue(buff.buffType.value, out executor))
        {
            executor.Add(buff);
        }
    }

    public void OnBuffTick(GameEntity buff)
    {
        BuffExecutor executor;
        if (executors.TryGetValue(buff.buffType.value, out executor))
        {
            executor.Tick(buff);
        }
    }

    /// <summary>
    /// Runs the executor's Remove, then, when isDestroy is true, drops the container entry and
    /// flags the entity destroyed. With isDestroy false, the entity stays in the container. The
    /// container step still happens when the executor skipped its hook because the target was dead.
    /// </summary>
    public void OnBuffRemove(GameEntity buff, bool isDestroy = true)
    {
        BuffExecutor executor;
        if (executors.TryGetValue(buff.buffType.value, out executor))
        {
            executor.Remove(buff);
        }
        var t = buff.target.value;
        if (t == null)
        {
            return;
        }
        if (!t.hasBuffContainer)
        {
            return;
        }
        if (isDestroy)
        {
            var containder = t.buffContainer.value;
            containder.Remove(buff.buffType.value);
            buff.isDestroyed = isDestroy;
        }

    }
}
