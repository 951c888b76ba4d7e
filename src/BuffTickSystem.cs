/*
 * Each tick, adds the fixed lock-step step to every live buff's elapsed time and calls the buff
 * service's tick handler. A buff whose elapsed time has reached its duration is flagged Expired
 * instead, and BuffRemoveSystem takes it from there.
 */
using System.Collections.Generic;
using Entitas;
using LockStep;

public class BuffTickSystem : IExecuteSystem
{
    private readonly IGroup<GameEntity> _group;
    private readonly List<GameEntity> _buffer;
    private readonly Services _services;

    public BuffTickSystem(Contexts contexts, Services services)
    {

        _group = contexts.game.GetGroup(GameMatcher
                               .Buff);

        _buffer = new List<GameEntity>();

        _services = services;
    }

    public void Execute()
    {
        foreach (var entity in _group.GetEntities(_buffer))
        {
            if (entity.isExpired)
                continue;

            // This check comes before the time is added: with duration 1 and a step of 0.5, the
            // buff ticks at 0.5 and at 1, then is marked expired on the third pass.
            if (entity.time.value >= entity.duration.value)
            {
                entity.isExpired = true;
                continue;
            }

            entity.time.value += LockStepConst.fixedTime;

            _services.BuffService.OnBuffTick(entity);
        }
    }
}
