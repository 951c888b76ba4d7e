using UnityEngine;
using Entitas.CodeGeneration.Attributes;

namespace FishRun
{
    /// <summary> 通用组件-怪物-玩家</summary>
    [Game]
    public class AxeDelayAttackComponent : Entitas.IComponent
    {
        /// <summary> 攻击者</summary>
        public int ownerID;

        /// <summary>  被攻击者 </summary>
        public int targetID;

        /// <summary> 延时时间</summary>
        public float time;
    }
}
