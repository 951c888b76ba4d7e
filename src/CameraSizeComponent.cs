using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using LockStep;

[Game, Unique]
public class CameraSizeComponent : IComponent
{
    public float value;
}
