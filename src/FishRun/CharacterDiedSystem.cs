/*
 * Whenever characters gain the Dead component, counts the characters still alive and sends the
 * count in a Battle.PlayerCountChange notification. All deaths collected in one run produce a
 * single notification.
 */
using System.Collections.Generic;
using Entitas;
using PureMVC.Patterns;
using UnityEngine;

namespace FishRun
{
    public class CharacterDiedSystem : ReactiveSystem<GameEntity>
    {
        readonly GameContext _game;
        readonly Services _services;
        readonly IGroup<GameEntity> players;


        public CharacterDiedSystem(Contexts contexts, Services services) : base(contexts.game)
        {
            _game = contexts.game;
            _services = services;
            players = _game.GetGroup(GameMatcher.Character);
        }

        protected override void Execute(List<GameEntity> entities)
        {
            // Counts over the whole character group, not just the entities that died, so the
            // number sent is the current total alive.
            int count = 0;
            foreach (var i in players)
            {
                if (!i.isDead)
                    count++;
            }
            AppFacade.SendNotification("Battle.PlayerCountChange", count);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.isCharacter;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            // Fires only when Dead is added; Filter then drops entities that are not characters.
            return context.CreateCollector(GameMatcher.Dead.Added());
        }
    }
}
