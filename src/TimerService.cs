/*
 * Creates standalone timer entities in the game context. Each carries a Timer duration, a flag
 * naming its purpose and, where relevant, a target entity id or item config. This class only
 * creates them and never advances or removes them.
 */
using Entitas;

public class TimerService : Service
{
    public TimerService(Contexts contexts) : base(contexts) { }

    /// <summary>
    /// itemLifeTime,
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="time"></param>
    public void CreateItemLifeTimer(int itemId, float time)
    {
        GameEntity e = _contexts.game.CreateEntity();
        e.AddTimer(time);
        e.isItemLife = true;
        e.AddTargetId(itemId);
    }

    //itemRespawnTimer
    public void CreateItemRespawnTimer(ItemStruct itemConfig)
    {
        // -1 makes the overload fall back to the config's RespawnTime.
        CreateItemRespawnTimer(itemConfig, -1);
    }

    //itemRespawnTimer
    public void CreateItemRespawnTimer(ItemStruct itemConfig, float time)
    {
        GameEntity e = _contexts.game.CreateEntity();
        // Any time of zero or less uses itemConfig.RespawnTime, so both 0 and -1 give the
        // configured delay.
        e.AddTimer(time > 0 ? time : itemConfig.RespawnTime);
        e.isItemRespawn = true;
        e.AddItemConfig(itemConfig);
    }

    /// <summary>
    /// The target item is recorded by id rather than by entity reference.
    /// </summary>
    public void CreateItemFlashTimer(int itemId, float time)
    {
        GameEntity e = _contexts.game.CreateEntity();
        e.AddTimer(time);
        e.isItemFlash = true;
        e.AddTargetId(itemId);
    }

    public void CreateCreepRespawnTimer(float time)
    {
        GameEntity e = _contexts.game.CreateEntity();
        e.AddTimer(time);
        e.isCreepRespawn = true;
    }

    /// <summary>
    /// yogurtRespawnTimer
    /// </summary>
    /// <param name="time"></param>
    public void CreateCheeseRespawnTimer(float time)
    {
        GameEntity e = _contexts.game.CreateEntity();
        e.AddTimer(time);
        e.isCheeseRespawn = true;
    }


    /// <summary>
    /// 添加effect 以及 effect计时
    /// </summary>
    /// <param name="duration"></param>
    /// <param name="effectName"></param>
    /// <param name="targetEntity"></param>
    public void CreateEffectTimerAndAddEffect(float duration, string effectName, GameEntity targetEntity)
    {
        targetEntity.ReplaceEffectName(effectName);
        GameEntity effectTimer = _contexts.game.CreateEntity();
        effectTimer.AddTimer(duration);
        effectTimer.isEffectTimer = true;
        effectTimer.AddEffectName(effectName);
        effectTimer.AddTargetId(targetEntity.id.value);
    }


    /// <summary>
    /// TrapTimer
    /// </summary>
    /// <param name="trapID"></param>
    /// <param name="time"></param>
    public GameEntity CreateTrapTimer(int trapID,float time)
    {
        // Returns the timer so the caller can keep a reference to it.
        GameEntity Timer = _contexts.game.CreateEntity();
        Timer.AddTimer(time);
        Timer.isTrapTimer = true;
        Timer.AddTargetId(trapID);
        return Timer;
    }


}
