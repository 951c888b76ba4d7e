/*
 * Runs the effect systems in a fixed order: removal requests, then effect loading, then
 * timer-driven removal. A request made by the timer system is therefore handled on the next run.
 */
using Entitas;
using Debuger;
using Crystal;
using FishRun;


namespace FishRun {
	public class EffectSystems : Feature {
		public EffectSystems(Contexts contexts, Services services) {
			Add(new RemoveEffectSystem(contexts, services));
			Add(new EffectSystem(contexts, services));
			Add(new EffectTimerRemoveSystem(contexts, services));
		}
	}
}
