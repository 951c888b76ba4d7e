/*
 * Holds an integer on game entities; TriggerCreep sets a creep's value back to 0 after it bites.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class ConterIDComponent : IComponent
{
	public int value;
}
