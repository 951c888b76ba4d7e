/*
 * Steers creeps in PVP mode by plain nearest-player pursuit or flight. Every step it recounts live
 * creeps into GameController.creepCountNum and logs their ids and positions; the decision pass
 * itself runs only once per OptimizeFixedTime interval. In that pass each creep picks the nearest
 * player with no vision limit. If that player's mana exceeds the creep's priEnergy, or the player
 * is a firebrand, the creep flees and is killed when close enough; otherwise it chases, and with
 * no players at all it wanders toward a random edge point.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Entitas;
using FishRun;
using FishRun.Utils;
using LockStep;
using UnityEngine;

public class CreepTarget2System : IExecuteSystem
{
    readonly IGroup<GameEntity> _npcs;
    readonly IGroup<GameEntity> _players;
    readonly GameContext _gameContext;


    DPlayerStruct _playerStruct;
    StatusContext _statusContext;

    readonly MapStruct _mapStruct;

    float sceneL;
    float sceneW;

    private Dictionary<int, Vector3> _collisionDic = new Dictionary<int, Vector3>();
    private List<int> _collisionList = new List<int>();
    private List<Vector3> _positionList = new List<Vector3>();
    private List<int> _creepList = new List<int>();
    private List<int> _creepLevelList = new List<int>();
    private float _mTime;

    private StringBuilder stringBuilder;

    public CreepTarget2System(Contexts contexts)
    {
        _gameContext = contexts.game;
        _npcs = _gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.Creep).NoneOf(GameMatcher.Dead));
        _players = _gameContext.GetGroup(GameMatcher.Character);
        _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
        _statusContext = contexts.status;

        _mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");
        // Stored as half extents, so the playable area is treated as running from -sceneL to
        // +sceneL on x and -sceneW to +sceneW on z.
        sceneL = _mapStruct.sceneL * 0.5f;
        sceneW = _mapStruct.sceneW * 0.5f;

        stringBuilder = new StringBuilder();

    }
    public void Execute()
    {

        stringBuilder.Clear();

        _collisionList.Clear();
        _positionList.Clear();
        _creepList.Clear();
        _collisionDic.Clear();

        SingletonMono<GameController>.Instance.creepCountNum = 0;
        foreach (var creep in _npcs.GetEntities())
        {
            if (!creep.isDead)
            {
                SingletonMono<GameController>.Instance.creepCountNum++;
                SetPos(creep);
            }
        }

        Debug.LogErrorFormat("count = {0} , {1} ", SingletonMono<GameController>.Instance.creepCountNum, stringBuilder.ToString());


        // Throttle: a run resets the counter to OptimizeFixedTime, and later steps subtract
        // fixedTime until it is no longer positive. With OptimizeFixedTime equal to three fixed
        // steps (exact arithmetic), decisions run on steps 1, 5, 9 and so on.
        if (_mTime > 0)
        {
            _mTime -= LockStepConst.fixedTime;
            return;
        }
        else if (_mTime <= 0)
        {
            _mTime = LockStepConst.OptimizeFixedTime;
        }

        foreach (var creep in _npcs.GetEntities())
        {
            NpcStruct npcStruct = creep.creepStruct.value;
            float minDist = float.MaxValue;
            GameEntity targetPlayer = null;
            float priEnergy = npcStruct.priEnergy;
            CreepStatus state = creep.creepStatus.value;
            // The delay is charged one interval per pass, and the creep is skipped until it runs
            // out. Its bite pose is then ended and it is evaluated like the rest, with state still
            // holding Xiaohua.
            if (state == CreepStatus.Xiaohua)
            {
                creep.delayToClear.value -= LockStepConst.OptimizeFixedTime;
                if (creep.delayToClear.value <= 0)
                {
                    BattleUtils.ReplaceAinmatorMotion(creep, AnimatorMotionType.Bite, false);
                    BattleUtils.ReplaceAinmatorMotion(creep, AnimatorMotionType.Stand, false);
                }
                else
                {
                    continue;
                }
            }

            // Picks the player with the smallest squared XZ distance (y ignored, no square root),
            // so minDist holds a squared value for the comparisons below.
            foreach (var player in _players)
            {
                float dist = Distance(ref creep.position.value, ref player.position.value);
                if (dist < minDist)
                {
                    minDist = dist;
                    targetPlayer = player;
                }
            }

            if (targetPlayer != null)
            {
                // Flee when the player has more mana than the creep's priEnergy (for example mana
                // 12 against priEnergy 10), or whenever the player is a firebrand.
                bool hasExcess = priEnergy < targetPlayer.mana.value;

                if (targetPlayer.isFirebrand)
                {
                    hasExcess = true;
                }

                if (hasExcess && minDist <= npcStruct.npcColliderDis)
                {
                    creep.isDead = true;
                    DGameUtil.SubCount(creep);
                    continue;
                }

                Vector3 targetPos = targetPlayer.position.value;

                Vector3 dir = targetPos - creep.position.value;
                dir.Normalize();


                if (hasExcess)//跳跑
                {
                    // While time is positive the creep keeps its current moveDir; only when time
                    // has run out is a new escape direction chosen.
                    if (creep.time.value > 0)
                    {
                        creep.time.value -= LockStepConst.OptimizeFixedTime;
                    }
                    else
                    {
                        float num = RandomHelper.Range(0f, 1f);
                        float range = AppFacade.DManager.DDataTableManager.GetDist(num);

                        // A rotated escape is used only when the player is within a range drawn
                        // from GetDist and the two normalized facings have a dot product above
                        // NPCSyncAngle. Otherwise the creep moves straight away, with the
                        // direction's x and z negated and y kept.
                        if (minDist < range && Vector2.Dot(creep.facing.value.normalized, targetPlayer.facing.value.normalized) > npcStruct.NPCSyncAngle)
                        {
                            creep.moveDir.value = new Vector3(-dir.x, dir.y, -dir.z);
                            RandomAngle(creep, npcStruct);
                        }
                        else
                        {
                            creep.moveDir.value = new Vector3(-dir.x, dir.y, -dir.z);
                        }
                    }
                    ReplaceCreepStatus(creep, CreepStatus.Taopao);
                }
                else//追击
                {
                    creep.moveDir.value = dir;
                    // state was read before the delay handling, so this turns a creep that has
                    // just left Xiaohua to face its target at once.
                    if (state == CreepStatus.Xiaohua)
                    {
                        creep.facing.value = new Vector2(dir.x, dir.z);
                    }

                    ReplaceCreepStatus(creep, CreepStatus.Zhuiji);
                }
            }
            else
            {
                ChangeToManyou(creep);
            }
        }

    }

    float Distance(ref Vector3 pos1, ref Vector3 pos2)
    {
        float x = pos1.x - pos2.x;
        float z = pos1.z - pos2.z;

        return x * x + z * z;
    }


    private void ChangeToManyou(GameEntity creep)
    {
        Vector3 pos = GetRandomPos();
        Vector3 dir = pos - creep.position.value;
        dir.Normalize();
        creep.moveDir.value = dir;
        ReplaceCreepStatus(creep, CreepStatus.Manyou);
    }
    /// <summary>
    /// Returns a point on the edge of the square from -125 to 125: one of x or z is fixed at plus
    /// or minus 125 and the other is drawn across the full span. For example, wallIndex 0 and
    /// heightIndex 1 give x = -125 with a random z.
    /// </summary>
    public Vector3 GetRandomPos()
    {
        float mapWidth = 125f;
        float mapHeight = 125f;

        int wallIndex = RandomHelper.Range(0, 2);
        int heightIndex = RandomHelper.Range(0, 2);

        bool isHorizontalWall = wallIndex == 0;
        float pl = Mathf.Pow(-1f, heightIndex); // 根据heightIndex决定高度偏高还是偏低

        float z = isHorizontalWall ? pl * mapWidth : RandomHelper.Range(-mapWidth, mapWidth);
        float x = isHorizontalWall ? RandomHelper.Range(-mapHeight, mapHeight) : pl * mapHeight;
        Vector3 pos = new Vector3(z, 0, x);
        return pos;
    }

    private void RandomAngle(GameEntity creep, NpcStruct npcStruct)
    {
        // The angle is drawn between the two table angles and given a random sign through (-1) to
        // the power 0 or 1, e.g. 30 or -30 degrees for bounds 20 and 40. moveDir is then turned
        // about the y axis by that angle.
        float a = npcStruct.NPCEscapeAngle1;
        float b = npcStruct.NPCEscapeAngle2;

        float randomD = RandomHelper.Range(a, b);

        int randomSign = RandomHelper.Range(0, 2);
        randomD *= Mathf.Pow(-1, randomSign);

        creep.ReplaceTime(npcStruct.NPCEscapeTime);
        creep.moveDir.value = Quaternion.Euler(0, randomD, 0) * creep.moveDir.value;
    }

    private void ReplaceCreepStatus(GameEntity creep, CreepStatus creepStatus)
    {
        if (creep.creepStatus.value != creepStatus)
        {
            creep.ReplaceCreepStatus(creepStatus);
        }
    }

    /// <summary>
    /// 碰撞法线,左右为x差1的2D向量，上下为y差1的2D向量,角落两个相加
    /// </summary>
    private Vector2 IsOutMap(Vector3 pos)
    {
        Vector2 tempNor = Vector2.zero;
        if (pos.x > sceneL - 0.0001f)
        {
            tempNor.x = -1;
        }
        else if (pos.x < -sceneL + 0.0001f)
        {
            tempNor.x = 1;
        }

        if (pos.z > sceneW - 0.0001f)
        {
            tempNor.y = -1;
        }
        else if (pos.z < -sceneW + 0.0001f)
        {
            tempNor.y = 1;
        }

        return tempNor;
    }

    private Vector2 ReflectionDir(Vector2 originDir, Vector2 normal)
    {
        return Vector2.Reflect(originDir, normal.normalized);
    }

    /// <summary>
    /// 碰撞墙反弹
    /// </summary>
    private bool IsCollisionWall(GameEntity creep)
    {
        Vector2 tempNor = IsOutMap(creep.position.value);
        if (tempNor != Vector2.zero)
        {
            Vector2 tempDir = creep.facing.value;
            if (Vector2.Dot(tempDir, tempNor) == 0)
            {
                Vector2 tempOp = tempDir + tempNor;
                creep.ReplaceFacing(tempOp);
                creep.ReplaceMoveDir(new Vector3(tempOp.x, 0, tempOp.y));
            }
            else
            {
                Vector2 tempOp = ReflectionDir(tempDir, tempNor);
                creep.ReplaceFacing(tempOp);
                creep.ReplaceMoveDir(new Vector3(tempOp.x, 0, tempOp.y));
            }
            return true;
        }
        return false;
    }

    private void SetPos(GameEntity creep)
    {
        stringBuilder.AppendFormat(" id = {0} , pos=[{1},{2}]", creep.id.value, creep.position.value.x, creep.position.value.z);
    }
}
