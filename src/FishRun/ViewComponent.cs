/*
 * The entity's IView; TrapStatusSystem casts it to UTrap for trap visuals.
 */
using Entitas;
using ECS;

namespace FishRun
{
    [Game]
    public class ViewComponent : IComponent
    {
        public IView value;
    }
}
