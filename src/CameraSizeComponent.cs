using UnityEngine;
using Entitas;
using LockStep;

[Game, Unique]
public class CameraSizeComponent : IComponent
{
    public float value;
}
