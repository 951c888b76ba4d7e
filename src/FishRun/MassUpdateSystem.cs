/*
 * Sends the local player's character mass to the UI whenever a Mass component is set on it.
 */
using Entitas;
using System.Collections.Generic;
using Debuger;
using Crystal;
using FishRun;

namespace FishRun {
	public class MassUpdateSystem : ReactiveSystem<GameEntity> {
		readonly GameContext _game;

		public MassUpdateSystem(Contexts contexts, Services services) : base(contexts.game) {
			_game = contexts.game;
		}

		protected override void Execute(List<GameEntity> entities) {
			// A reactive system calls Execute only when the list has at least one entity. Only the
			// first entity's mass is sent.
			AppFacade.SendNotification("Battle.MassChange", entities[0].mass.value);
		}

		protected override bool Filter(GameEntity entity) {
			// Takes only live characters that belong to the local owner.
			return entity.isCharacter && !entity.isDead && entity.hasOwner && entity.owner.value.isLocal;
		}

		protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
			return context.CreateCollector(GameMatcher.Mass);
		}
	}
}
