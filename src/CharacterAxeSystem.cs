/*
 * Reacts when a living character that has a view gains the Axe component. It passes the axe bool
 * to that character's view to draw the axe range and, if the character belongs to the local
 * player, sends the same value to the UI. The services argument is not used.
 */
using Config;
using Entitas;
using System.Collections.Generic;

public class CharacterAxeSystem : ReactiveSystem<GameEntity>
{

    public CharacterAxeSystem(Contexts contexts, Services services) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        for (int i = 0; i < entities.Count; i++)
        {
            GameEntity entity = entities[i];

            // The as-cast yields null for views that are not CharacterView, and Unity's bool
            // conversion then skips the drawing while the notification still goes out.
            CharacterView characterView = entity.view.value as CharacterView;

            var axe = entity.axe.value;
            if (characterView)
            {
                characterView.ShowAxeRange(axe);
            }

            if (entity.owner.value.isLocal)
            {
                AppFacade.SendNotification("Battle_Show_Axe" , axe);
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.isCharacter && !entity.isDead && entity.hasView;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Axe);
    }
}
