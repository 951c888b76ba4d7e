/*
 * Sets each creep's movement, facing and rotation for one fixed step. A dead creep or one
 * digesting a bite (Xiaohua) stands still. Otherwise the creep turns its facing toward moveDir at
 * a limited angular speed and moves at its speed. While runawayTime is set, it instead circles by
 * turning its previous facing, at a runaway speed that grows with each round. The angular speed
 * comes from the config table for the current time index, plus a capped bonus per round. The
 * movement is only stored here; applying it to the position is left to other systems.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using FishRun;
using Config;
using FishRun.Utils;
using LockStep;

/// <summary>
/// 野怪 移动系统
/// </summary>
public class CreepMoveSystem : IExecuteSystem
{
    private readonly StatusContext _status;
    private readonly GameContext _gameContext;
    private readonly IGroup<GameEntity> _group;
    private readonly List<GameEntity> _buffer;

    float time = 0f;

    bool useSpeed2 = false;

    List<GameEntity> _creepList = new List<GameEntity>();

    NpcStruct npcStructI, npcStructJ;

    DPlayerStruct _playerStruct;

    /// <summary>
    /// Per-round angular speed bonus, its cap, and the per-round runaway speed bonus, read through
    /// DGameUtil.GetChange with keys 808, 809 and 810.
    /// </summary>
    float NPCAngleAdd;
    float NPCMaxAngle;
    float Value810;

    public CreepMoveSystem(Contexts contexts)
    {
        _gameContext = contexts.game;
        _group = contexts.game.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.Creep, GameMatcher.MoveDir, GameMatcher.Position));
        _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
        _status = contexts.status;

        NPCAngleAdd = DGameUtil.GetChange(808);
        NPCMaxAngle = DGameUtil.GetChange(809);
        Value810 = DGameUtil.GetChange(810);
    }


    public void Execute()
    {
        int timeindex = _status.gameTimeIndex.value;


        foreach (var entity in _group.GetEntities())
        {
            //移动朝向和缓速移动
            if (entity.isDead || entity.creepStatus.value == CreepStatus.Xiaohua)
            {
                entity.ReplaceMovement(Vector3.zero);
                continue;
            }


            var moveDir = entity.moveDir.value;
            var facing = entity.facing.value;

            var npcConfigDTO = entity.creepStruct.value;//这个相当于创造他们的表

            var speed = entity.speed.value;//移动速度
            // gameTimeIndex must be a valid index into the creep's angSpeedList.
            var angularSpeed = npcConfigDTO.angSpeedList[timeindex];//角速度表，可以根据时间来控制

            #region 获取全身回合随动画，回合
            // Example: round 3 with NPCAngleAdd 5 and NPCMaxAngle 12 gives 15, which is capped to
            // 12 and added to the table value.
            float addValeu = _status.gameTimeUniqueRound.value * NPCAngleAdd;
            if (addValeu > NPCMaxAngle)
            {
                addValeu = NPCMaxAngle;
            }

            angularSpeed = angularSpeed + addValeu;
            #endregion


            //移动方向 
            var movement = Vector3.zero;

            // A non-zero runawayStopTime stops forward motion but still lets the facing turn
            // below.
            if (entity.runawayStopTime.value != 0)
                speed = 0;


            // Normal steering only runs when moveDir is not near zero and the creep is not running
            // away.
            if (moveDir.magnitude > 0.00001f && entity.runawayTime.value == 0)
            {

                BattleUtils.CutOff5(ref moveDir);

                //朝向，上一次朝向
                Vector3 facingRaw = new Vector3(BattleUtils.CutOff5(facing.x), 0f, BattleUtils.CutOff5(facing.y));

                // RotateTowards takes radians, so the per-second degrees are converted; with 180
                // °/s and a 1/60 step the facing turns at most about 0.052 rad.
                float deltaAngle = angularSpeed * Mathf.Deg2Rad * LockStepConst.fixedTime;//角度 * 1f / 60

                Vector3 normal = Vector3.RotateTowards(facingRaw, moveDir, deltaAngle, 0);//从 当前朝向 到 新的朝向方向， 中间渐变

                normal.Normalize();
                BattleUtils.CutOff5(ref normal);

                // The direction is normalized, so the step length is speed times fixedTime,
                // whatever the length of moveDir.
                movement = normal * speed * LockStepConst.fixedTime;
                entity.ReplaceFacing(new Vector2(normal.x, normal.z));

                var rotation = Quaternion.LookRotation(normal);
                entity.ReplaceRotation(rotation);

            }
            //简易逃跑，按从左到右，转圈算

            if (entity.runawayTime.value != 0)//被咬，传入的朝向是据反方向，转一圈
            {
                var conterDir = entity.conterDir.value;//反朝向
                conterDir.Normalize();
                BattleUtils.CutOff5(ref conterDir);


                Vector3 predirraw = new Vector3(facing.x, 0, facing.y);//上一帧，保留他
                BattleUtils.CutOff5(ref predirraw);

                float dir = 1; /// 确定方向
                if (conterDir.x < 0)
                {
                    dir = -1;//以逆时针
                }


                // AngleAxis takes degrees, e.g. 180 °/s × counterRotateArg 2 × 1/60 gives 6° of
                // turn per step.
                float deltaAngle = dir * angularSpeed * npcConfigDTO.counterRotateArg * LockStepConst.fixedTime;//角度*美帧系数

                conterDir = Quaternion.AngleAxis(deltaAngle, UnityEngine.Vector3.up) * predirraw;
                conterDir.Normalize();
                BattleUtils.CutOff5(ref conterDir);

                // Runaway speed gains Value810 per round, e.g. base 10 with 0.5 per round gives 12
                // in round 4.
                float runawaySpeed = npcConfigDTO.runawaySpeed + _status.gameTimeUniqueRound.value * Value810;
                movement = conterDir * runawaySpeed * LockStepConst.fixedTime;

                entity.ReplaceFacing(new Vector2(conterDir.x, conterDir.z));//生成新朝向

                var rotation = Quaternion.LookRotation(conterDir);//现在的朝向
                entity.ReplaceRotation(rotation);//生成的新的旋转
            }


            //根据 移动方向， 朝向 旋转体，赋值 配置就用该传入的值，重新赋值 该计算的部分
            if (entity.runawayStopTime.value != 0)
            {
                entity.ReplaceMovement(Vector3.zero);

            }
            else
            {
                entity.ReplaceMovement(movement);
            }

        }


    }

}
