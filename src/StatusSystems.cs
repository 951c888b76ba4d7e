/*
 * Groups the status systems to run in the order added: startup seeding, per-second time, game time
 * rollover, then GameRoundSystem.
 */
using Entitas;

/// <summary>
/// 状态系统
/// </summary>
public class StatusSystems : Feature
{
    public StatusSystems(Contexts contexts, Services services)
    {
        Add(new InitStatusSystem(contexts));
        Add(new TimeSystem(contexts, services));
        Add(new GameTimeSystem(contexts, services));
        Add(new GameRoundSystem(contexts, services));
    }
}
