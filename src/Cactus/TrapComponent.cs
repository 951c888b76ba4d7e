using Entitas;


namespace Cactus
{
    /// <summary>
    /// 陷阱组件,可能存在碰撞
    /// </summary>
    public class TrapComponent : IComponent { }
}
