/*
 * Places every camera entity above and behind the local player's controlled character, using the
 * height, depth and tilt from map row "1". When a game state exists and is not Battle it does
 * nothing. It also does nothing while there is no Local entity or the Local entity has no
 * controlled character.
 */
using Entitas;
using UnityEngine;

/// <summary>相机跟随</summary>
public class CameraMoveSystem : IExecuteSystem
{
    private readonly IGroup<GameEntity> _cameras;
    private readonly IGroup<GameEntity> _focus;
    private readonly Contexts _contexts;
    private MapStruct _mapStruct;

    public CameraMoveSystem(Contexts contexts)
    {
        _contexts = contexts;
        _cameras = contexts.game.GetGroup(GameMatcher.Camera);
        _focus = contexts.game.GetGroup(GameMatcher.Local);

        // The map row is read once, at construction, and is not looked up again.
        _mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");
    }

    public void Execute()
    {
        if (_contexts.status.hasGameState && _contexts.status.gameState.value != GameState.Battle)
            return;

        foreach (var e in _cameras.GetEntities())
        {
            if (_focus.count > 0)
            {
                // Only the first Local entity in the group is followed.
                var localEntity = _focus.GetEntities()[0];
                if (localEntity.hasControlledCharacter)
                {
                    GameEntity player = localEntity.controlledCharacter.value;

                    var camera = e.camera.value;
                    // camZ is added to the height and camY is subtracted from the depth: a player
                    // at (2, 0, 10) with camZ 8 and camY 5 puts the camera at (2, 8, 5).
                    var y = player.position.value.y + _mapStruct.camZ;
                    var z = player.position.value.z - _mapStruct.camY;

                    camera.transform.rotation = Quaternion.Euler(_mapStruct.camAngle, 0, 0);
                    camera.transform.position = new Vector3(player.position.value.x, y, z);
                }
            }
        }
    }
}
