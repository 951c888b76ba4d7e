/*
 * Advances a trap when its trap timer expires and loses Timer. Eat moves to Invalid and starts a
 * second timer with the restore time; Invalid returns to Active. Together with TrapStatusSystem's
 * eaten timer, this forms the cycle Eat, Invalid, Active.
 */
using System.Collections.Generic;
using Cactus;
using Entitas;
using FishRun;
using UnityEngine;

/// <summary>
/// 计数器到期陷阱激活系统
/// </summary>
public sealed class TrapRestoreSystem : ReactiveSystem<GameEntity>
{
	readonly Contexts _contexts;
	readonly Services _services;
	readonly GameContext _game;
	readonly StatusContext _status;
	readonly MapStruct _mapStruct;

	public TrapRestoreSystem(Contexts contexts, Services service) : base(contexts.game)
	{
		_contexts = contexts;
		_services = service;
		_game = _contexts.game;
		_status = _contexts.status;
		_mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");
	}

	protected override void Execute(List<GameEntity> entities)
	{
		int timeIndex = _status.gameTimeIndex.value;
		float time = AppFacade.DManager.DDataTableManager.GetTime((int)GlobalDialog.地刺恢复时间, timeIndex);
		for (int i = 0; i < entities.Count; i++)
		{
			// The expired timer's targetId is the trap's entity id; missing or dead traps are
			// skipped.
			GameEntity trap = _game.GetEntityWithId(entities[i].targetId.value);
			if ( trap == null || trap.isDead)
				continue;

			if (trap.trapStatus.value == TrapStatus.Eat)
			{
				trap.ReplaceTrapStatus(TrapStatus.Invalid);
				_services.TimerService.CreateTrapTimer(trap.id.value, time);
			}
			else if (trap.trapStatus.value == TrapStatus.Invalid)
			{
				trap.ReplaceTrapStatus(TrapStatus.Active);
			}
			// Clears the trap's tie for Eat, Invalid and any other status alike.
			trap.ReplaceTargetId(-1);
		}
	}

	protected override bool Filter(GameEntity entity)
	{
		return entity.isTrapTimer && !entity.hasTimer;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(GameMatcher.Timer.Removed());
	}
}
