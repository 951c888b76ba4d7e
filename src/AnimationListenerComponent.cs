/*
 * Holds the listeners that AnimationEventSystem calls when this entity's Animation is added.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

[DontGenerate(false)]
public sealed class AnimationListenerComponent : IComponent
{
    public List<IAnimationListener> value;
}
