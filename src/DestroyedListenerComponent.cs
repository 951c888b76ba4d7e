/*
 * Listeners that DestroyedEventSystem notifies when this entity gains the Destroyed flag.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

[DontGenerate(false)]
public sealed class DestroyedListenerComponent : IComponent
{
    public List<IDestroyedListener> value;
}
