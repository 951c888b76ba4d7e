/*
 * Data-less Entitas flag component in the game context.
 */
using UnityEngine;
using Entitas;

namespace FishRun
{
    [Game]
    public class AccelerateComponent : IComponent
    {

    }
}
