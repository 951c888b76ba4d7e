/*
 * Every execute clamps the positions of character entities and of creep entities into the world
 * bounds, passing each Position through GameController's LimitPosInWorld. Both loops apply the
 * same rule, so players and NPCs are limited identically.
 */
using UnityEngine;
using Entitas;

/// <summary>
/// 围栏系统
/// </summary>
public class BorderLimitSystem : IExecuteSystem
{
    private readonly GameContext _game;
    private readonly IGroup<GameEntity> _players;
    private readonly IGroup<GameEntity> _NPCs;

    public BorderLimitSystem(Contexts contexts)
    {
        _game = contexts.game;
        _players = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Character, GameMatcher.Position));
        _NPCs = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Creep, GameMatcher.Position));
    }

    public void Execute()
    {
       foreach(GameEntity player in _players.GetEntities())
        {
            Vector3 currPos = player.position.value;
            currPos= FishRun.GameController.Instance.LimitPosInWorld(currPos);

            // Position is replaced only when clamping moved it, so entities already inside the
            // bounds raise no Position change for reactive systems.
            if (currPos != player.position.value)
            {
                player.ReplacePosition(currPos);
            }
        }

        foreach (GameEntity npc in _NPCs.GetEntities())
        {
            Vector3 currPos = npc.position.value;
          
            currPos = FishRun.GameController.Instance.LimitPosInWorld(currPos);
            if (currPos != npc.position.value)
            {
                npc.ReplacePosition(currPos);
            }
        }

    }

    
}
