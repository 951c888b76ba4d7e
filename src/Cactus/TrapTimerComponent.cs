using Entitas;

namespace Cactus
{
    /// <summary>
    /// 陷阱计数器
    /// </summary>
    [Game]
    public class TrapTimerComponent : IComponent { }
}
