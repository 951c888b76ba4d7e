/*
 * Data-less game flag; while set, an axe swing hits all in-range targets.
 */
using UnityEngine;
using Entitas;

[Game]
public class AOEAxeComponent : IComponent 
{

}
