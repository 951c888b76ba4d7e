/*
 * Bundles trap placement, status display, timed restore and release on character death, run in
 * that order.
 */
using Entitas;

public class TrapSystems : Feature
{
    public TrapSystems(Contexts contexts, Services services)
    {
        Add(new TrapInitSystem(contexts, services));
        Add(new TrapStatusSystem(contexts, services));
        Add(new TrapRestoreSystem(contexts, services));
        Add(new TrapResetSystem(contexts, services));
    }
}
