/*
 * Data-less Entitas flag component in the game context.
 */
using UnityEngine;
using Entitas;

[Game]
public class SpeedUpComponent : IComponent 
{

}
