/*
 * Runs the mana drain before the mana reaction, so both happen in the same run of the feature.
 */
using Entitas;
using Debuger;
using Crystal;
using FishRun;


namespace FishRun {
	public class ManaSystems : Feature {
		public ManaSystems(Contexts contexts, Services services) {
			Add(new DecreaseManaSystem(contexts, services));
			Add(new ManaChangeSystem(contexts, services));
		}
	}
}
