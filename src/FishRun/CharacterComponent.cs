/*
 * Flag marking characters; the attack systems gather entities with it.
 */
using Entitas;
using UnityEngine;

using FishRun;

namespace FishRun
{
    [Game]
    public class CharacterComponent : IComponent
    {
    }
}
