/*
 * Whenever a trap's TrapStatus is added or replaced, pushes the new status to its UTrap view. For
 * Eat, it also starts a trap timer with the eaten time, so TrapRestoreSystem can advance the trap
 * later.
 */
using System.Collections.Generic;
using Cactus;
using Entitas;
using FishRes;
using FishRun;
using Structs;
using UnityEngine;
using Utility;

/// <summary>
/// 陷阱状态切换系统
/// </summary>
public class TrapStatusSystem : ReactiveSystem<GameEntity> {

	readonly GameContext _game;
	readonly Services _services;
	readonly StatusContext _status;

	public TrapStatusSystem(Contexts contexts, Services services) : base(contexts.game)
	{
		_game = contexts.game;
		_services = services;
		_status = contexts.status;
	}
	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(GameMatcher.AnyOf(GameMatcher.TrapStatus));
	}

	protected override bool Filter(GameEntity entity)
	{
		return entity.isTrap && entity.hasView;
	}

	protected override void Execute(List<GameEntity> entities)
	{
		// Requires the unique LocalPlayer entity with a playerId.
		int localId = _game.localPlayer.value.playerId.value;
		int timeIndex = _status.gameTimeIndex.value;
		float time = AppFacade.DManager.DDataTableManager.GetTime((int)GlobalDialog.地刺被捕食时间, timeIndex);
		float time1 = AppFacade.DManager.DDataTableManager.GetTime((int)GlobalDialog.地刺恢复时间, timeIndex);
		for (int i = 0; i < entities.Count; i++)
		{
			var entity = entities[i];
			// Dead traps are neither redrawn nor timed.
			if (entity.isDead)
				continue;
			var trap = entity.view.value as UTrap;
			var status = entity.trapStatus.value;
			if (trap != null)
			{
				// A targetId above zero counts as owned, so -1 and 0 both show as unowned;
				// ownership is local when targetId equals the local playerId.
				trap.SetTrapStatus(status, entity.targetId.value > 0, localId == entity.targetId.value);
			}
			if (status == TrapStatus.Eat)
			{
				_services.TimerService.CreateTrapTimer(entity.id.value, time);
			}
		}
	}
}
