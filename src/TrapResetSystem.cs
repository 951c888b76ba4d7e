/*
 * When a character entity gains Dead, every trap tied to it through targetId is released: a Belong
 * trap returns to Active, and the tie is cleared to -1.
 */
using System.Collections.Generic;
using Cactus;
using Entitas;

/// <summary>
/// 陷阱预放置系统
/// </summary>
public class TrapResetSystem : ReactiveSystem<GameEntity>
{
	IGroup<GameEntity> traps;

	public TrapResetSystem(Contexts contexts, Services services) : base(contexts.game)
	{
		traps = contexts.game.GetGroup(GameMatcher.Trap);
	}

	protected override void Execute(List<GameEntity> entities)
	{
		for (int i = 0; i < entities.Count; i++)
		{
			foreach (GameEntity trap in traps.GetEntities())
			{
				// Each dead character scans all traps, so the cost grows with dead characters
				// times traps.
				if (trap.targetId.value == entities[i].id.value)
				{
					if (trap.trapStatus.value == TrapStatus.Belong)
					{
						trap.ReplaceTrapStatus(TrapStatus.Active);
					}

					// 清除标记关系
					trap.ReplaceTargetId(-1);
				}
			}
		}
	}

	protected override bool Filter(GameEntity entity)
	{
		return entity.isCharacter;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(GameMatcher.Dead);
	}
}
