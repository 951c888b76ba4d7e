/*
 * Keeps the contexts and services. Initialize does nothing.
 */
using Entitas;
using Debuger;
using Crystal;
using FishRun;

public class InitEnvSystem : IInitializeSystem {
	readonly Contexts _contexts;
	readonly Services _services;

	public InitEnvSystem(Contexts contexts, Services services) {
		_contexts = contexts;
		_services = services;
	}

	public void Initialize() {
	}
}
