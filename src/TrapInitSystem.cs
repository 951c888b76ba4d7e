/*
 * Places spike traps whenever the game time index is set or replaced. If traps exist and the
 * table's A count is unchanged from the previous index, nothing happens. Otherwise every existing
 * trap is marked dead and fresh traps of kinds A, B and C are spawned at distinct random points
 * from each kind's point list. Only the A count decides whether placement is redone.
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
/// 地图初始化生成陷阱物体系统
/// </summary>
public class TrapInitSystem : ReactiveSystem<StatusEntity> {

	readonly GameContext _game;
	readonly StatusContext _status;
	readonly Services _services;
	IGroup<GameEntity> _traps;
	readonly StatusContext _statusContext;

	public TrapInitSystem(Contexts contexts, Services services) : base(contexts.status)
	{
		_game = contexts.game;
		_statusContext = contexts.status;
		_services = services;
		_status = contexts.status;
		_traps = _game.GetGroup(GameMatcher.Trap);
	}

	protected override void Execute(List<StatusEntity> entities)
	{

		int gameTimeIndex = _status.gameTimeIndex.value;

        int countA = Mathf.RoundToInt( AppFacade.DManager.DDataTableManager.GetTime((int)GlobalDialog.地刺A数量, gameTimeIndex) );

		// At index 0, lastCountA stays -1, so with a nonnegative countA the check below can't
		// return early.
		int lastCountA = -1;
		if (gameTimeIndex != 0)
        {
			lastCountA =  Mathf.RoundToInt( AppFacade.DManager.DDataTableManager.GetTime((int)GlobalDialog.地刺A数量, gameTimeIndex - 1) );
		}
		
		if (_traps.count > 0 && countA == lastCountA)
			return;

		InitTrap();
	}

	private void InitTrap()
    {
		
		foreach (var trap in _traps.GetEntities())
        {
			if (!trap.isDead)
				trap.isDead = true;
		}


		int time = _statusContext.gameTimeIndex.value;

		// The spawn counts come from DGameUtil.GameGlobalSplitInfo, not from the rounded GetTime
		// value tested above.
		int countA = DGameUtil.GameGlobalSplitInfo((int)GlobalDialog.地刺A数量, time);

		int countB = DGameUtil.GameGlobalSplitInfo((int)GlobalDialog.地刺B数量, time);

		int countC = DGameUtil.GameGlobalSplitInfo((int)GlobalDialog.地刺C数量, time);

     

		List<Vector3> PointsA = AppFacade.DManager.DDataTableManager.GetTrapList(TrapEnum.A);
		List<int> TrapPointIndexList = new List<int>();

		// Redraws until countA distinct indices have been used. For example, 3 points and countA 2
		// drawing 1, 1, 0 places traps at 1 and 0 and skips the repeat. countA must not exceed the
		// point count, or the loop cannot end.
		while (countA > 0)
		{
			int index = RandomHelper.Range(0, PointsA.Count);
			if (!TrapPointIndexList.Contains(index))
			{
				TrapPointIndexList.Add(index);
				_services.CreatorService.CreateTrap(PointsA[index]);
				--countA;
            }
		}

		List<Vector3> PointsB = AppFacade.DManager.DDataTableManager.GetTrapList(TrapEnum.B);
		// A fresh list per kind means kinds B and C may reuse index numbers already used by A.
		TrapPointIndexList = new List<int>();

		while (countB > 0)
		{
			int index = RandomHelper.Range(0, PointsB.Count);
			if (!TrapPointIndexList.Contains(index))
			{
				TrapPointIndexList.Add(index);
				_services.CreatorService.CreateTrap(PointsB[index]);
				--countB;
			}
		}

		List<Vector3> PointsC = AppFacade.DManager.DDataTableManager.GetTrapList(TrapEnum.C);
		TrapPointIndexList = new List<int>();

		while (countC > 0)
		{
			int index = RandomHelper.Range(0, PointsC.Count);
			if (!TrapPointIndexList.Contains(index))
			{
				TrapPointIndexList.Add(index);
				_services.CreatorService.CreateTrap(PointsC[index]);
				countC--;
			}
		}
	}

	protected override bool Filter(StatusEntity entity)
	{
		return true;
	}

	protected override ICollector<StatusEntity> GetTrigger(IContext<StatusEntity> context)
	{
		return context.CreateCollector(StatusMatcher.GameTimeIndex);
	}

}
