/*
 * Adds CCTriggerDetectionSystem in Auto play mode and CharacterDetectionSystem otherwise, then
 * PhysicsFakeCollideSystem, so exactly one detection system runs before it.
 */
using UnityEngine;
using Entitas;
using ECS;

/// <summary>
/// 离线物理系统
/// </summary>
public class PhysicsSystems : Feature
{
    public PhysicsSystems(Contexts contexts, Services services)
    {
        if(FishRun.GameConsts.playMode == FishRun.PlayMode.Auto )
            Add(new CCTriggerDetectionSystem(contexts, services));
        else
            Add(new CharacterDetectionSystem(contexts, services));

        Add(new PhysicsFakeCollideSystem(contexts, services));
    }
}
