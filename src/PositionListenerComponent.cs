/*
 * Listeners that PositionEventSystem calls with the entity's position when Position is added.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

[DontGenerate(false)]
public sealed class PositionListenerComponent : IComponent
{
    public List<IPositionListener> value;
}
