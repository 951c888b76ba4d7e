/*
 * Runs buff ticking and then removal, so expiries marked this tick are handled.
 */
using Entitas;

public class BuffSystems : Feature
{
    public BuffSystems(Contexts contexts, Services services)
    {
        Add(new BuffTickSystem(contexts, services));
        Add(new BuffRemoveSystem(contexts, services));
    }
}
