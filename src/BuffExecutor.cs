/*
 * Base class for per-type buff behaviour. The public Add, Tick and Remove wrap the abstract hooks
 * and skip them when the buff has no target or its target is null or dead. Add and Remove also
 * attach or detach the configured visual effect on the target.
 */
using UnityEngine;
using Framework.Reflection;
using System;

public abstract class BuffExecutor
{
    /// <summary>
    /// Config row for this executor's buff type, loaded once in the constructor.
    /// </summary>
    protected readonly BuffStruct buffStruct;

    public BuffExecutor()
    {
        // GetBuffType runs here before any subclass constructor body, so overrides must return
        // without reading subclass fields; each override shown returns a constant.
        buffStruct = AppFacade.DManager.DDataTableManager.GetBuffStruct(GetBuffType());
    }

    public abstract BuffType GetBuffType();

    protected abstract void OnAdd(GameEntity buff);

    protected abstract void OnTick(GameEntity buff);

    protected abstract void OnRemove(GameEntity buff);

    public void Add(GameEntity buff)
    {
        if (CheckInvalid(buff))
        {
            OnAdd(buff);

            // An empty BuffEffect or the value "0" means there is no effect to show.
            if (!string.IsNullOrEmpty(buffStruct.BuffEffect) && !buffStruct.BuffEffect.Equals("0"))
            {
                GameEntity owner = buff.target.value;
                owner.ReplaceEffectName(buffStruct.BuffEffect);
            }
        }
    }

    public void Tick(GameEntity buff)
    {
        if (CheckInvalid(buff))
        {
            OnTick(buff);
        }

    }

    public void Remove(GameEntity buff)
    {
        if (CheckInvalid(buff))
        {
            OnRemove(buff);

            if (!string.IsNullOrEmpty(buffStruct.BuffEffect) && !buffStruct.BuffEffect.Equals("0"))
            {
                GameEntity owner = buff.target.value;
                owner.ReplaceEffectRemoveByName(buffStruct.BuffEffect);
            }
        }
    }

    /// <summary>
    /// Returns true when the buff may run, that is, when it has a target component and the target
    /// is non-null and alive.
    /// </summary>
    protected virtual bool CheckInvalid(GameEntity buff)
    {
        if (!buff.hasTarget)
        {
            return false;
        }

        GameEntity owner = buff.target.value;
        if (owner == null || owner.isDead)
        {
            return false;
        }

        return true;
    }
}
