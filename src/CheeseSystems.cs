/*
 * Bundles cheese setup, CheeseSystem and timed respawn into one Feature, executed in the order
 * added.
 */
using Entitas;

/// <summary>
/// 奶酪系统
/// </summary>
public class CheeseSystems : Feature {
    public CheeseSystems(Contexts contexts, Services services) {
        Add(new InitCheeseSystem(contexts, services));
        Add(new CheeseSystem(contexts, services));
        Add(new CheeseRespawnSystem(contexts, services));
    }
}
