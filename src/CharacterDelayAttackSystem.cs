/*
 * Counts down, one fixed step per tick, the delayed player-versus-player axe hits that
 * CharacterAttackSystem places on attacking characters. When two living attackers target each
 * other, both delays are cancelled, a tip is shown and both get the beAxeCD attack cooldown.
 * Otherwise, when a delay runs out, the target's controlled character, if it is alive, gets that
 * cooldown and loses a share of its mana to the attacker, with a lower limit, and an injury effect
 * is attached to its view. The delay is then removed whether or not a hit happened.
 */
using Entitas;
using Config;
using LockStep;
using UnityEngine;
using System.Collections.Generic;


public class CharacterDelayAttackSystem : IExecuteSystem
{
    // 设计思想，两两组合进系统，不单独创建标签
    private readonly IGroup<GameEntity> _attackPlayers;

    private readonly List<GameEntity> _buff;
    private readonly Services _services;

    private readonly GameContext _game;

    private readonly DPlayerStruct _playerStruct;

    public CharacterDelayAttackSystem(Contexts contexts, Services services)
    {
        _game = contexts.game;
        _services = services;
        _buff = new List<GameEntity>();

        _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");

        _attackPlayers = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Character, GameMatcher.AxeDelayAttack));
    }

    public void Execute()
    {
        // Takes a snapshot, so components removed during the loop do not disturb the iteration.
        _attackPlayers.GetEntities(_buff);

        for (int i = 0; i < _buff.Count; i++)
        {
            GameEntity player = _buff[i];

            if (player.isDead)
                continue;

            // A character whose delay was cancelled earlier in this pass, as another player's
            // mutual partner, is still in the snapshot and is skipped here.
            if (!player.hasAxeDelayAttack)
                continue;
    
            FishRun.AxeDelayAttackComponent delayAttack = player.axeDelayAttack;
            GameEntity target = null;

            // delayAttack is the live component object, so this decrement persists without a
            // Replace; it also happens before the mutual check.
            delayAttack.time -= LockStepConst.fixedTime;

            // Only later entries are searched: for any mutual pair, the earlier member finds the
            // later one on its own turn.
            for (int j = i + 1; j < _buff.Count; j++)
            {
                GameEntity otherPlayer = _buff[j];

                if (otherPlayer.isDead || !otherPlayer.hasAxeDelayAttack)
                    continue;

                FishRun.AxeDelayAttackComponent otherDelayAttack = otherPlayer.axeDelayAttack;

                // 互识别
                if (delayAttack.targetID == otherDelayAttack.ownerID
                    && otherDelayAttack.targetID == delayAttack.ownerID)
                {
                    target = otherPlayer;
                    break;
                }
            }

            // Mutual attacks cancel out: neither side loses mana, and both only get the cooldown.
            if (target != null)
            {
                UIManager.ShowTips("玩家相互弹刀");
                player.RemoveAxeDelayAttack();
                target.RemoveAxeDelayAttack();

                _services.BuffService.AddBuff(player, 0, BuffType.AttackCD, _playerStruct.beAxeCD);
                _services.BuffService.AddBuff(target, 0, BuffType.AttackCD, _playerStruct.beAxeCD);
                
            }
            else if (delayAttack.time <= 0)
            {
                // targetID is a player id, so the player entity is looked up first and then mapped
                // to its controlled character.
                target = _game.GetEntityWithPlayerId(delayAttack.targetID);

                if (target != null && target.hasControlledCharacter && !target.controlledCharacter.value.isDead)
                {
                    target = target.controlledCharacter.value;

                    _services.BuffService.AddBuff(target, 0, BuffType.AttackCD, _playerStruct.beAxeCD);

                    // Example: target mana 200 and axePercent 0.1 give 20; with
                    // AxeAttackLowerLimit 30, 30 is moved to the attacker.
                    float value = target.mana.value * _playerStruct.axePercent;
                    value = UnityEngine.Mathf.Max(value , _playerStruct.AxeAttackLowerLimit);

                    _services.PropertyService.ManaChange(player, value);
                    _services.PropertyService.ManaChange(target, -value);

                    // The local client shows +value if it attacked, or -value if it was the one
                    // hit.
                    if (player.owner.value.isLocal)
                    {
                        AppFacade.SendNotification("Battle.ManaChange" , value);
                    }
                    else if (target.owner.value.isLocal)
                    {
                        AppFacade.SendNotification("Battle.ManaChange" , -value);
                    }

                    // A new effect is loaded and instantiated for each hit and parented with
                    // worldPositionStays false, so it keeps its prefab local offset under the
                    // target.
                    GameObject jiyounPrefab = Object.Instantiate(Resources.Load("Prefabs/Effect/effect_injury")) as GameObject;
                    jiyounPrefab.transform.SetParent(((UView)target.view.value).gameObject.transform, false);
                }

                // Also reached when the target is missing or dead, which simply drops the attack.
                player.RemoveAxeDelayAttack();
            }
        }
    }
}
