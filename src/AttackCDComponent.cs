using UnityEngine;
using Entitas;

[Game]
public class AttackCDComponent : IComponent
{

}
