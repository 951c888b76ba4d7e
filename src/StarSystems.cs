/*
 * Adds cheese initialization and respawn, without CheeseSystem, as one Feature.
 */
using Entitas;

/// <summary>
/// 奶酪系统
/// </summary>
public class StarSystems : Feature
{
    public StarSystems(Contexts contexts, Services services)
    {
        Add(new InitCheeseSystem(contexts, services));
        Add(new CheeseRespawnSystem(contexts, services));
    }
}
