/// <summary>
/// Kinds of buff. BuffConfig.txt and ItemConfig.txt name them by member name; the Thrift
/// BuffConfigTable stores them as these numbers, so the numbers are fixed. Started and Ended are
/// the phases of the old Obsolete/Buff.
/// </summary>
public enum BuffType
{
    None = 0,
    SpeedUp = 1,        // 加速道具
    AddMana = 2,        // 奶酪道具：加魔法值
    NoAxe = 3,          // 禁用斧头
    Shield = 4,         // 护盾
    Firebrand = 5,      // 火把
    AOEAxe = 6,         // 范围斧头
    Accelerate = 7,     // 加速技能
    AccelerateCD = 8,   // 加速技能冷却
    AttackCD = 9,       // 斧头攻击冷却
    LostControl = 10,   // 碰撞失控
    God = 11,           // 无敌
    Started = 100,
    Ended = 101,
}
