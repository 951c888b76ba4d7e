/*
 * Lowers every Timer by the lockstep fixedTime on each execute, so timers count in lockstep steps;
 * RemoveTimersSystem then drops those below zero.
 */
using Entitas;

/// <summary>
/// 时间衰减系统
/// </summary>
public sealed class DecreaseTimersSystem : IExecuteSystem {
    readonly Contexts _contexts;
    readonly IGroup<GameEntity> _group;

    public DecreaseTimersSystem(Contexts contexts) {
        _contexts = contexts;
        _group = contexts.game.GetGroup(GameMatcher.Timer);
    }

    public void Execute() {
        foreach (var e in _group) {
            e.timer.value -= LockStep.LockStepConst.fixedTime;
        }
    }
}
