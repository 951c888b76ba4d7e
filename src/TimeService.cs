/*
 * Exposes the lock-step manager's battle time through the service layer.
 */
using Entitas;
using LockStep;

public class TimeService : Service{

    public TimeService(Contexts contexts) : base(contexts)
    {
    }

    public float BattleTime
    {
        get { return LockStepManager.Instance.BattleTime; }
    }
}
