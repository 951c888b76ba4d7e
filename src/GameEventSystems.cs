/*
 * Bundles the five listener-notifying systems into one Feature, which runs them in the order added
 * here.
 */
using Entitas;
using FishRun;

public sealed class GameEventSystems : Feature {
	
    public GameEventSystems(Contexts contexts) {
		Add(new AnimationEventSystem(contexts));
		Add(new DestroyedEventSystem(contexts));
		Add(new LayerEventSystem(contexts));
		Add(new PositionEventSystem(contexts));
		Add(new RotationEventSystem(contexts));
    }
}
