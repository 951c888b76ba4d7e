/*
 * Destroys every entity that has the Destroyed flag, once per Execute.
 */
using Entitas;
using System.Collections.Generic;
using Debuger;
using Crystal;
using FishRun;


public sealed class DestroySystem : IExecuteSystem
{
    readonly IGroup<GameEntity> _gameGroup;
    readonly List<GameEntity> _gameBuffer;
   
    public DestroySystem(Contexts contexts)
    {
        _gameGroup = contexts.game.GetGroup(GameMatcher.Destroyed);
        _gameBuffer = new List<GameEntity>();
    }

    public void Execute()
    {
        // Copying into the reused buffer lets entities leave the group while the loop runs without
        // changing the collection being iterated.
        foreach (var e in _gameGroup.GetEntities(_gameBuffer))
        {
            e.Destroy();
        }
    }
}
