/*
 * Game-context component holding a single Vector2 value.
 */
using UnityEngine;
using Entitas.CodeGeneration.Attributes;

namespace FishRun
{
    [Game]
    public class HitDirComponent : Entitas.IComponent
    {
        public Vector2 value;
    }
}
