/*
 * Collects Mana changes on live entities owned by the local player. The collected list goes to an
 * Execute with an empty body.
 */
using Entitas;
using System.Collections.Generic;
using Crystal;

public class ManaUpdateSystem : ReactiveSystem<GameEntity> {
    readonly GameContext _game;

    public ManaUpdateSystem(Contexts contexts, Services services) : base(contexts.game) {
        _game = contexts.game;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.Mana);
    }

    protected override bool Filter(GameEntity entity) {
        return !entity.isDead && entity.hasOwner && entity.owner.value.isLocal;
    }

    protected override void Execute(List<GameEntity> entities) {
       
    }
}
