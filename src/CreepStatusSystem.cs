/*
 * Resets a creep's time component whenever its CreepStatus is added or replaced: Taopao gets
 * NPCEscapeTime, Zhuangbi gets NPCReflactTime and every other status gets 0, while dead creeps are
 * skipped.
 */
using System.Collections.Generic;
using Entitas;

public class CreepStatusSystem : ReactiveSystem<GameEntity>
{
    GameContext _game;

    public CreepStatusSystem(Contexts contexts, Services services) : base(contexts.game)
    {
        this._game = contexts.game;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        for (int i = 0; i < entities.Count; i++)
        {
            GameEntity entity = entities[i];
            if (entity.isDead)
            {
                continue;
            }

            NpcStruct npcStruct = entity.creepStruct.value;
            if (entity.creepStatus.value == CreepStatus.Taopao)
            {
                entity.ReplaceTime(npcStruct.NPCEscapeTime);
            }
            else if (entity.creepStatus.value == CreepStatus.Zhuangbi)
            {
                entity.ReplaceTime(npcStruct.NPCReflactTime);
            }
            else
            {
                entity.ReplaceTime(0);
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        // Replacing a status with the same value would also be collected here and restart the
        // timer, which is why the target systems replace only on change.
        return context.CreateCollector(GameMatcher.CreepStatus);
    }
}
