/*
 * Groups the camera movement and battle UI update systems into one feature, which runs them in
 * that order.
 */
using Entitas;
using FishRun;
using LockStep;
using UnityEngine;

public class UpdateSystems : Feature
{
    public UpdateSystems(Contexts contexts)
    {
        Add(new CameraMoveSystem(contexts));
        Add(new BattleUIUpdateSystem(contexts));
    }
}
