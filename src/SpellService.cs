/*
 * Handles two player commands, each addressed by player id. A turbo cast adds Accelerate and
 * AccelerateCD buffs and deducts mana when the character can afford it. An axe attack flags the
 * character and switches its animation. Both do nothing for unknown players, players without a
 * controlled character, or dead characters.
 */
using Entitas;
using UnityEngine;

public class SpellService : Service
{
    private readonly StatusContext _status;

    public SpellService(Contexts contexts) : base(contexts)
    {
        _status = contexts.status;
    }

    #region 技能

    /// <summary>
    /// Turbo 加速
    /// </summary>
    /// <param name="operateId"></param>
    /// <param name="spellId"></param>
    public void CastSpell(int operateId, LockStep.CommandType spellId)
    {
        var player = _contexts.game.GetEntityWithPlayerId(operateId);
        if (player == null)
        {
            return;
        }

        if (player.hasControlledCharacter)
        {
            GameEntity e = player.controlledCharacter.value;
            if (e.isDead) return;
            MapStruct mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");
            int consumeCount = mapStruct.TurboConsumeMana;
            // Only CommandType.CastSpell acts here. Any other command does nothing.
            if (spellId == LockStep.CommandType.CastSpell)
            {
                // Cost is the map's TurboConsumeMana times the character's ratio: 20 × 1 needs at
                // least 20 mana.
                float needConsumeMana = consumeCount * e.turboConsumeManaRadio.value;
                if (e.mana.value >= needConsumeMana)
                {
                    float addRadio = ((float)_status.gameTimeUniqueRound.value) * DGameUtil.GetChange(804);
                    if (addRadio > DGameUtil.GetChange(806))  addRadio = DGameUtil.GetChange(806); //最大限制
                    float value = addRadio;

                    // Buff lengths come from the map's TurboKeepTime and TurboCD. The mana
                    // deduction then goes through PropertyService, which clamps at deathEnergy.
                    Singleton<Services>.Instance.BuffService.AddBuff(e, 0, BuffType.Accelerate, mapStruct.TurboKeepTime);
                    Singleton<Services>.Instance.BuffService.AddBuff(e, 0, BuffType.AccelerateCD, mapStruct.TurboCD);
                    Singleton<Services>.Instance.PropertyService.ManaChange(e, -needConsumeMana);
                }
            }
        }
    }

    public void AxeAttack(int operateId, LockStep.CommandType spellId)
    {
        var player = _contexts.game.GetEntityWithPlayerId(operateId);
        if (player == null)
        {
            return;
        }

        if (player.hasControlledCharacter)
        {
            GameEntity e = player.controlledCharacter.value;
            if (e.isDead) return;

            e.isAxeAttack = true; //数据层
            FishRun.Utils.BattleUtils.ReplaceAinmatorMotion(e, FishRun.AnimatorMotionType.Attack, true); //表现层
            // Only the local player's battle UI has its axe button enabled again.
            if (player.isLocal)
            {
                FishRun.BattleMediator m = AppFacade.RetrieveMediator("BattleMediator") as FishRun.BattleMediator;
                m.CanClickAxeBtn = true;
            }
        }
    }
    #endregion
}
