/*
 * Unique game component holding the Unity Camera, stored on one entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace FishRun
{
    [Game, Unique]
    public class CameraComponent : IComponent
    {
        public UnityEngine.Camera value;
    }
}
