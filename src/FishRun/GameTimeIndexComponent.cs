/*
 * Declares a unique status-context component holding an integer game time index.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace FishRun
{
	[Status, Unique]
	public class GameTimeIndexComponent : IComponent
	{
		public int value;
	}
}
