/*
 * Feature that runs ActionTickSystem with the shared contexts and services.
 */
using Entitas;

public class ActionSystems : Feature
{
    public ActionSystems(Contexts contexts, Services services)
    {
        Add(new ActionTickSystem(contexts, services));
    }
}
