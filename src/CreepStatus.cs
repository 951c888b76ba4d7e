/// <summary>
/// What a creep (NPC) is doing; the names are pinyin.
/// </summary>
public enum CreepStatus
{
    None = 0,
    Manyou,     // 漫游: roaming
    Zhuiji,     // 追击: chasing a player
    ZhuijiNPC,  // 追击NPC: chasing another creep
    Taopao,     // 逃跑: fleeing
    Xiaohua,    // 消化: digesting
    Zhuangbi,   // 装逼: bluffing, standing its ground
    Fansha,     // 反杀: turning on its hunter
}
