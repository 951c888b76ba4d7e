/*
 * In debug builds only, draws the world bounds from worldConfig as a rectangle outline, using the
 * LineRenderer of an instantiated Confine prefab.
 */
using Entitas;
using FishRun;
using UnityEngine;
public class WorldScaleSystem : IInitializeSystem
{
    readonly GameContext _game;
    LineRenderer _confine;
    public WorldScaleSystem(Contexts contexts)
    {
        _game = contexts.game;
    }
    public void Initialize()
    {
        if (GameApp.Instance.isDebug)
        {
            GameObject obj = Resources.Load<GameObject>("Prefabs/Assets/Confine");
            _confine = GameObject.Instantiate<GameObject>(obj).GetComponent<LineRenderer>();
            this.SetBGScale();
        }
    }

    private void SetBGScale()
    {
        // Needs worldConfig already set, so InitWorldSystem must initialize first.
        WorldConfig config = _game.worldConfig.value;
        if (_confine)
        {
            _confine.positionCount = 4;
            _confine.startWidth = 0.1f;
            _confine.endWidth = 0.1f;
            // Corners sit one unit outside the bounds at depth 170: with worldLeftX -50 and
            // worldRightX 50, the outline runs from x -51 to 51.
            _confine.SetPosition(0, new Vector3(config.worldLeftX-1, config.worldLeftY - 1, 170));
            _confine.SetPosition(1, new Vector3(config.worldLeftX-1, config.worldRightY + 1, 170));
            _confine.SetPosition(2, new Vector3(config.worldRightX + 1, config.worldRightY + 1, 170));
            _confine.SetPosition(3, new Vector3(config.worldRightX + 1, config.worldLeftY - 1, 170));
        }
    }
}
