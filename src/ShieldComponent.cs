/*
 * Game-context component holding a single integer value.
 */
using UnityEngine;
using Entitas;

[Game]
public class ShieldComponent : IComponent
{
    public int value;
}
