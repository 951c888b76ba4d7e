/*
 * Turns each mana change on a live owned character into gameplay state. At or below deathEnergy
 * the character is marked dead, which DieSystem handles. Otherwise three mana tiers set its speed
 * and mass, the score is updated, and the axe reach is scaled by mana.
 */
using System.Collections.Generic;
using Config;
using Entitas;
using FishRun;
using FishRun.Utils;
using Crystal;

public class ManaChangeSystem : ReactiveSystem<GameEntity> {
    readonly GameContext _game;
    readonly Services _services;
    readonly Contexts _contexts;
    readonly DPlayerStruct _playerStruct;
    public ManaChangeSystem(Contexts contexts, Services services) : base(contexts.game) {
        _contexts = contexts;
        _game = contexts.game;
        _services = services;

        // The player tuning values always come from the row with ID "1", the same row
        // DecreaseManaSystem uses.
        _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Mana);
    }

    protected override bool Filter(GameEntity entity) {
        return !entity.isDead && entity.hasOwner && entity.isCharacter;
    }

    protected override void Execute(List<GameEntity> entities) {
        var battleProxy = AppFacade.RetrieveProxy<BattleProxy>();
        for (var i = 0; i < entities.Count; i++) {
            var e = entities[i];
            var mana = e.mana.value;

            if (mana <= _playerStruct.deathEnergy) {
                e.isDead = true;
                // A dead character keeps its old speed, mass, score and axe range.
                continue;
            }

            //大招
            if (mana >= _playerStruct.highEnergy) {
                ChangePlayerProperty(e, _playerStruct.highSpeed, _playerStruct.highQuality);
            //中添
            }else if (mana >= _playerStruct.midEnergy) {
                ChangePlayerProperty(e, _playerStruct.midSpeed, _playerStruct.midQuality);
            //正常状态
            }else {
                ChangePlayerProperty(e, _playerStruct.priSpeed, _playerStruct.priQuality);
            }

            battleProxy.SetScore(e.owner.value.playerId.value, mana);

            // Reach grows linearly from axeFarLimit. For example, with mana 50, maxEnergy 100,
            // axeRange 4 and axeFarLimit 2, the range is 4.
            var range = mana / _playerStruct.maxEnergy * _playerStruct.axeRange +
                        _playerStruct.axeFarLimit;
            var nearLimit = _playerStruct.axeNearLimit;
            var angle = _playerStruct.axeAngle;

            e.ReplaceAxeAttackRange(range, nearLimit, angle);

            // Only a CharacterView shows the axe range. Any other view keeps just the component
            // value.
            var view = e.view.value as CharacterView;
            if (view != null) {
                view.SetAxeRange(range, nearLimit, angle);
            }
        }
    }

    private void ChangePlayerProperty(GameEntity entity, float speed, float mass) {
        entity.ReplaceSpeed(speed);
        // Replacing Mass triggers MassUpdateSystem for the local player.
        entity.ReplaceMass(mass);
    }
}
