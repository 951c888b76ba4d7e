/*
 * Keeps the contexts and services for item setup. Initialize does nothing.
 */
using Entitas;
using Config;
using FishRun;

public class InitItemSystem : IInitializeSystem {
    readonly Contexts _contexts;
    readonly Services _services;

    public InitItemSystem(Contexts contexts, Services services) {
        _contexts = contexts;
        _services = services;
    }

    public void Initialize() {

    }
}
