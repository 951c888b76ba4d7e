/*
 * Declares a unique status-context component holding the current game state.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using FishRun;

namespace FishRun
{
	[Status, Unique]
public class GameStateComponent : IComponent
{
    public GameState value;
}
}
