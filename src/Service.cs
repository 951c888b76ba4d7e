/*
 * Base for services, keeping the Contexts given at construction for subclasses.
 */
using Entitas;

public abstract class Service
{
    protected readonly Contexts _contexts;

    public Service(Contexts contexts)
    {
        _contexts = contexts;
    }
}
