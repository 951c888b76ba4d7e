/*
 * Asks BattleProxy to re-sort the battle score ranking once at construction, then on every
 * MaxCount-th call of the parameterless Execute. The reactive Execute does the same for entities
 * that have been flagged Dead. The class is declared as both a reactive system and an execute
 * system.
 */
using Entitas;
using System.Collections.Generic;

namespace FishRun
{
    public class BattleUIUpdateSystem : ReactiveSystem<GameEntity>, IExecuteSystem 
    {
        int CurrentCount;

        readonly int MaxCount;

        public BattleUIUpdateSystem(Contexts contexts) : base(contexts.game)
        {
            MaxCount = 15;

            // Sorting in the constructor gives an ordered ranking before any tick.
            UpdateUI();
        }

        protected void UpdateUI()
        {
            BattleProxy proxy = AppFacade.RetrieveProxy<BattleProxy>();
            proxy.SortScore();
        }

        public void Execute()
        {
            // The counter runs 1 to 15 and resets to 0 when it reaches 15, so sorting happens on
            // calls 15, 30, 45 and so on.
            CurrentCount++;
            if (CurrentCount >= MaxCount)
            {
                CurrentCount = 0;
                UpdateUI();
            }   
        }

        protected override void Execute(List<GameEntity> entities)
        {
            UpdateUI();
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.isDead;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Dead);
        }
    }
}
