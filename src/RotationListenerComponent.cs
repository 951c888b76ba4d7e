/*
 * Holds the IRotationListener list attached to one game entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

[DontGenerate(false)]
public sealed class RotationListenerComponent : IComponent
{
    public List<IRotationListener> value;
}
