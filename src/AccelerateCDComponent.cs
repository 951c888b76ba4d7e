/*
 * Data-less Entitas flag component that can be attached to game entities.
 */
using UnityEngine;
using Entitas;

[Game]
public class AccelerateCDComponent : IComponent
{

}
