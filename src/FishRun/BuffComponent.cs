/*
 * Flag marking buff entities, which the buff tick and remove systems process.
 */
namespace FishRun
{
    [Game]
    public class BuffComponent : Entitas.IComponent
    {
    }
}
