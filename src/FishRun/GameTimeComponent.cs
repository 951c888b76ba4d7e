/*
 * Declares a unique status-context component holding a float game time.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace FishRun
{
	[Status, Unique]
	public class GameTimeComponent : IComponent
	{
		public float value;
	}
}
