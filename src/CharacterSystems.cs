/*
 * Groups the character systems into one Feature, which runs mana, death, attack, delayed attack
 * and axe handling in the order they are added.
 */
using Entitas;
using FishRun;

/// <summary>
/// 角色状态系统
/// </summary>
public class CharacterSystems : Feature
{
    public CharacterSystems(Contexts contexts, Services services)
    {
        Add(new ManaSystems(contexts, services));
        Add(new CharacterDiedSystem(contexts, services));
        Add(new CharacterAttackSystem(contexts, services));//角色攻击
        Add(new CharacterDelayAttackSystem(contexts, services)); // 角色延时攻击
        Add(new CharacterAxeSystem(contexts, services));
    }
}
