/*
 * Counts timers down first, then removes those that went negative.
 */
using Entitas;

public class TimerSystems : Feature
{
    public TimerSystems(Contexts contexts, Services services)
    {
        Add(new DecreaseTimersSystem(contexts));
        Add(new RemoveTimersSystem(contexts));
    }
}
