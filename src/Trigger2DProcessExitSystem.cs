/*
 * Sends TriggerExit for each recorded contact still marked Exit, which means the old-data pass
 * marked it and no new data refreshed it this step.
 */
using Entitas;

public class Trigger2DProcessExitSystem : IExecuteSystem
{
    private readonly PhysContext _physContext;
    private readonly ITriggerService _triggerService;

    public Trigger2DProcessExitSystem(Contexts contexts, Services services)
    {
        _physContext = contexts.phys;
        _triggerService = services.TriggerService;
    }

    public void Execute()
    {
        var recoed = _physContext.trigger2DRecord.value;
        var ie = recoed.GetEnumerator();
        while (ie.MoveNext())
        {
            // The entry stays in the record; the next old-data pass finds it already at Exit and
            // removes it, so each contact exits once.
            if (ie.Current.Value.status == TriggerStatus.Exit)
            {
                _triggerService.TriggerExit(ie.Current.Value);
            }
        }
    }
}
