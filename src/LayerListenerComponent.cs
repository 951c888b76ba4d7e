/*
 * Listeners that LayerEventSystem calls with the new layer value when Layer is added.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

[DontGenerate(false)]
public sealed class LayerListenerComponent : IComponent
{
    public List<ILayerListener> value;
}
