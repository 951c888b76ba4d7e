/*
 * Chooses each creep's target, movement direction and status outside PVP. Once per
 * OptimizeFixedTime interval it snapshots live creeps into parallel position, id and level lists
 * and builds pairwise repulsion offsets. It then walks the creeps: the Xiaohua delay, wall bounces
 * and the Zhuangbi cool-down come first, then a target is picked from players within a
 * round-scaled vision radius, with nearby weaker creeps taking priority. Counter state (conterID,
 * runawayTime, ConterDir) set here is consumed by CreepRunawaySystem, while status changes are
 * picked up by CreepStatusSystem to reset each creep's time.
 */
using System;
using System.Collections.Generic;
using Entitas;
using FishRun;
using FishRun.Utils;
using LockStep;
using UnityEngine;

public class CreepTargetSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> _group;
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

    public CreepTargetSystem(Contexts contexts)
    {
        _gameContext = contexts.game;
        // Includes dead creeps; both loops skip them explicitly.
        _group = _gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.MoveDir, GameMatcher.Creep));
        _players = _gameContext.GetGroup(GameMatcher.Character);
        _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
        _statusContext = contexts.status;

        _mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");
        sceneL = _mapStruct.sceneL * 0.5f;
        sceneW = _mapStruct.sceneW * 0.5f;

    }
    public void Execute()
    {

        // Same throttle as in CreepTarget2System: decisions run once per OptimizeFixedTime, and
        // the per-pass countdowns below subtract that interval rather than fixedTime.
        if (_mTime > 0)
        {
            _mTime -= LockStepConst.fixedTime;
            return;
        }
        else if (_mTime <= 0)
        {
            _mTime = LockStepConst.OptimizeFixedTime;
        }

        _collisionList.Clear();
        _positionList.Clear();
        _creepList.Clear();
        _creepLevelList.Clear();
        _collisionDic.Clear();
        foreach (var creep in _group.GetEntities())
        {
            if (!creep.isDead)
            {
                // The three lists stay index-aligned, so index i names the same creep in each.
                _positionList.Add(creep.position.value);
                _creepList.Add(creep.id.value);
                _creepLevelList.Add(creep.level.value);
            }
        }

        // Each unordered pair is visited once. For a pair closer than 8 units, creep i is pushed
        // away from j and j receives the opposite vector, summed over all its pairs; e.g. i at
        // (0,0,0), j at (5,0,0) and Repulsion 2 give i (-2,0,0) and j (2,0,0).
        for (int i = 0; i < _positionList.Count; i++)
        {
            for (int j = i + 1; j < _positionList.Count; j++)
            {
                if (Vector3.Distance(_positionList[i], _positionList[j]) < 8)
                {
                    if (!_collisionList.Contains(_creepList[i]))
                    {
                        _collisionList.Add(_creepList[i]);
                    }
                    // The creep's level doubles as the NPC table id here, and the strength of both
                    // pushes comes from creep i's level only.
                    float Repulsion = AppFacade.DManager.DDataTableManager.GetNpcStructByID(_creepLevelList[i]).Repulsion;
                    Vector3 forceDir = (_positionList[i] - _positionList[j]).normalized * Repulsion;
                    if (_collisionDic.ContainsKey(_creepList[i]))
                    {
                        _collisionDic[_creepList[i]] += forceDir;
                    }
                    else
                    {
                        _collisionDic.Add(_creepList[i], forceDir);
                    }

                    if (_collisionDic.ContainsKey(_creepList[j]))
                    {
                        _collisionDic[_creepList[j]] += -forceDir;
                    }
                    else
                    {
                        _collisionDic.Add(_creepList[j], -forceDir);
                    }
                }
            }
        }

        bool canRespawn = false;
        // SeekNum of NPC 3 caps how many level-3 creeps may chase a player in one pass; -1 turns
        // the cap off.
        int seek3Num = AppFacade.DManager.DDataTableManager.GetNpcStructByID(3).SeekNum;
        foreach (var creep in _group.GetEntities())
        {
            int conterID = -1;

            bool adopted = false;
            NpcStruct npcStruct = creep.creepStruct.value;
            if (creep.isDead)
            {
                continue;
            }
            CreepStatus state = creep.creepStatus.value;


            // Because of the else-if chain, a creep leaving Xiaohua skips the wall test this pass,
            // and Fansha creeps are never wall-tested here.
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
            else if (state != CreepStatus.Fansha && state != CreepStatus.Zhuangbi)
            {
                // A creep at the boundary bounces, switches to Zhuangbi with NPCReflactTime on its
                // timer, and does no targeting this pass.
                if (IsCollisionWall(creep))
                {
                    ReplaceCreepStatus(creep, CreepStatus.Zhuangbi);
                    creep.ReplaceTime(npcStruct.NPCReflactTime);
                    continue;
                }
            }
            else if (state == CreepStatus.Zhuangbi)
            {
                // Return value ignored: a Zhuangbi creep still bounces if it is beyond the edge,
                // but stays in its cool-down.
                if (IsCollisionWall(creep))
                {

                }
                float time = creep.time.value - LockStepConst.OptimizeFixedTime;
                // The test is strictly below zero, so NPCReflactTime 1.0 with an interval of 0.25
                // reads 0.75, 0.5, 0.25, 0 and ends on the fifth pass, when status returns to
                // None.
                if (time < 0)
                {
                    ReplaceCreepStatus(creep, CreepStatus.None);
                }
                else
                {
                    creep.ReplaceTime(time);
                }
                // Zhuangbi creeps never reach the targeting code.
                continue;
            }


            float priEnergy = npcStruct.priEnergy;

            // Vision grows by GetChange(821) per round, capped at GetChange(822): round 4 with 2
            // per round and a cap of 5 adds 5, not 8.
            float visionAdd = _statusContext.gameTimeUniqueRound.value * DGameUtil.GetChange(821);
            if (visionAdd > DGameUtil.GetChange(822))
            {
                visionAdd = DGameUtil.GetChange(822);
            }

            float minDist = npcStruct.vision + visionAdd;
            float counterLen = npcStruct.counterLK;
            GameEntity targetPlayer = null;

            // The bound shrinks to each hit and uses <=, so this keeps the nearest player within
            // vision, taking the later one on ties. Once canRespawn is set, no creep later in this
            // pass can take a player.
            foreach (var player in _players)
            {
                float distance = Vector3.Distance(player.position.value, creep.position.value);

                if (distance <= minDist && !canRespawn)
                {
                    minDist = distance;
                    targetPlayer = player;
                }
            }

            GameEntity[] entities = _gameContext.GetEntities(GameMatcher.Creep);
            if (entities.Length > 0)
            {
                float distance = npcStruct.npcVission;
                foreach (var entity in entities)
                {
                    float disSelf = Vector3.Distance(entity.position.value, creep.position.value);
                    float priEnergyNPC = entity.creepStruct.value.priEnergy;

                    // A creep with strictly lower priEnergy, inside npcVission and nearer than the
                    // chosen player (or than the vision radius when none was chosen), drops the
                    // player target. The creep itself never matches, since its priEnergy isn't
                    // greater than its own.
                    if (disSelf < distance && priEnergy > priEnergyNPC && minDist > disSelf)
                    {
                        distance = disSelf;
                        targetPlayer = null;
                        break;
                    }
                }
            }

            // Stays -1 unless the counter-angle test runs; Vector2.Angle then gives 0 to 180
            // degrees.
            float angle = -1;

            if (targetPlayer != null)
            {
                // Start countering when the player is within counterLK, the creep has no counter
                // target (0 counts as none), the player's mana is below priEnergy, no runaway stop
                // phase is active and addMana is absent or zero. The id is applied at the conterID
                // check below.
                if (counterLen >= minDist && (creep.conterID.value == 0) && targetPlayer.mana.value < priEnergy && creep.runawayStopTime.value == 0)
                {
                    bool a = true;
                    if (creep.hasAddMana)
                    {
                        if (creep.addMana.value != 0)
                        {
                            a = false;
                        }
                    }

                    if (a)
                    {
                        conterID = targetPlayer.id.value;
                    }
                }

                // The two tests exclude each other by counterLK. Once the countered player is
                // outside counterLK and no runaway is active, a facing gap of at least
                // counterAngle with addMana absent or zero adopts a runaway; otherwise the counter
                // target is cleared.
                if (counterLen < minDist && (creep.conterID.value == targetPlayer.id.value) && creep.runawayTime.value == 0 && creep.runawayStopTime.value == 0)
                {
                    angle = Vector2.Angle(targetPlayer.facing.value, creep.facing.value);
                    if (angle >= npcStruct.counterAngle)
                    {
                        if (creep.hasAddMana)
                        {
                            if (creep.addMana.value == 0)
                            {
                                adopted = true;
                            }
                        }
                        else
                        {
                            adopted = true;
                        }
                    }
                    if (!adopted)
                    {
                        conterID = -1;
                        creep.ReplaceConterID(0);
                    }
                }
            }
            else
            {
                creep.ReplaceConterID(0);
            }

            // -1 means leave conterID as it is; the clears above write 0 directly.
            if (conterID != -1)
            {
                creep.ReplaceConterID(conterID);
            }

            if (adopted)
            {
                // Runaway length scales linearly with the angle: angle 90, runawayTimeMin 1 and
                // runawayTimeMax 3 give 90/180*2+1 = 2. CreepRunawaySystem then counts it down and
                // later clears conterID.
                float time = angle / 180 * (npcStruct.runawayTimeMax - npcStruct.runawayTimeMin) + npcStruct.runawayTimeMin;
                creep.ReplaceRunawayTime(time);

                BattleUtils.ReplaceAinmatorMotion(creep, AnimatorMotionType.Roll, true);

                creep.ReplaceConterMana(-1);

                // ConterDir.x keeps the signed angle from the player's facing to the creep's,
                // added on first use and replaced afterwards.
                if (creep.hasConterDir)
                {
                    if (targetPlayer != null)
                    {
                        float signerAngle = Vector2.SignedAngle(targetPlayer.facing.value, creep.facing.value);
                        creep.ReplaceConterDir(new Vector3(signerAngle, 0, 0));

                    }
                }
                else
                {
                    float signerAngle = Vector2.SignedAngle(targetPlayer.facing.value, creep.facing.value);
                    creep.AddConterDir(new Vector3(signerAngle, 0, 0));
                }
            }

            if (targetPlayer != null)
            {
                bool hasExcess = priEnergy < targetPlayer.mana.value;

                if (targetPlayer.isFirebrand)
                {
                    hasExcess = true;
                }

                // Here minDist is the true distance to the player, so a fleeing creep inside
                // npcColliderDis is killed and its level counters decremented.
                if (hasExcess && minDist <= npcStruct.npcColliderDis)
                {
                    creep.isDead = true;
                    SubCount(creep);
                    continue;
                }

                Vector3 pos = targetPlayer.position.value;
                if (_collisionList.Contains(creep.id.value))
                {
                    _collisionList.Remove(creep.id.value);
                }

                // The repulsion sum moves the aim point away from creeps within 8 units.
                if (_collisionDic.ContainsKey(creep.id.value))
                {
                    pos += _collisionDic[creep.id.value];
                }

                Vector3 dir = pos - creep.position.value;
                dir.Normalize();


                if (hasExcess)//跳跑
                {
                    // Same timed escape as in CreepTarget2System: moveDir is held while time is
                    // positive, then rerolled either straight away from the player or, when close
                    // and facing the player's way, rotated by RandomAngle.
                    if (creep.time.value > 0)
                    {
                        creep.time.value -= LockStepConst.OptimizeFixedTime;
                    }
                    else
                    {
                        float num = RandomHelper.Range(0f, 1f);
                        float range = AppFacade.DManager.DDataTableManager.GetDist(num);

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
                    if (state == CreepStatus.Xiaohua)
                    {
                        creep.facing.value = new Vector2(dir.x, dir.z);
                    }

                    ReplaceCreepStatus(creep, CreepStatus.Zhuiji);
                    // Each level-3 chaser uses one slot; e.g. SeekNum 2 sets canRespawn on the
                    // second, and every later creep in this pass then skips players.
                    if (creep.level.value == 3 && seek3Num != -1)
                    {
                        seek3Num--;
                        if (seek3Num <= 0)
                        {
                            canRespawn = true;
                        }
                    }
                }
            }
            else//没人就找NPC追击
            {
                GameEntity targetMonstEn = null;
                GameEntity[] entities1 = _gameContext.GetEntities(GameMatcher.Creep);
                if (entities1.Length > 0)
                {
                    float distance = npcStruct.npcVission;
                    foreach (var entity in entities1)
                    {
                        float disSelf = Vector3.Distance(entity.position.value, creep.position.value);
                        float priEnergyNPC = entity.creepStruct.value.priEnergy;

                        // The nearest strictly weaker creep within npcVission becomes the target.
                        // Since distance shrinks with each hit, a same-energy creep is only
                        // remembered if it is nearer than any weaker creep found earlier in the
                        // scan.
                        if (disSelf < distance && priEnergy > priEnergyNPC)
                        {
                            distance = disSelf;
                            targetPlayer = entity;
                        }

                        if (disSelf < distance && priEnergy == priEnergyNPC)
                        {
                            // With AvoidSameKind 1, the first other creep of equal priEnergy is
                            // remembered; the creep itself is excluded by id.
                            if (npcStruct.AvoidSameKind == 1 && targetMonstEn == null && entity.id.value != creep.id.value)
                            {
                                targetMonstEn = entity;
                            }
                        }
                    }

                    if (targetPlayer != null)
                    {
                        Vector3 pos = targetPlayer.position.value;
                        if (_collisionList.Contains(creep.id.value))
                        {
                            _collisionList.Remove(creep.id.value);
                        }

                        if (_collisionDic.ContainsKey(creep.id.value))
                        {
                            pos += _collisionDic[creep.id.value];
                        }

                        Vector3 dir = pos - creep.position.value;
                        dir.Normalize();

                        creep.moveDir.value = dir;
                        ReplaceCreepStatus(creep, CreepStatus.ZhuijiNPC);
                    }
                    else if (targetMonstEn != null)
                    {
                        // Flee directly from the same-energy creep, with no repulsion offset and
                        // no status change.
                        Vector3 dir = targetMonstEn.position.value - creep.position.value;
                        dir.Normalize();
                        creep.moveDir.value = new Vector3(-dir.x, dir.y, -dir.z);
                    }
                    else
                    {
                        ChangeToManyou(creep);
                    }
                }
                else
                {
                    ChangeToManyou(creep);
                }
            }

            // Holds a player, a creep or null; paths that continue earlier leave the previous
            // target in place.
            creep.ReplaceTarget(targetPlayer);
        }

    }

    /// <summary>
    /// Heads toward a random edge point from GetRandomPos and sets Manyou if the status isn't
    /// already Manyou.
    /// </summary>
    private void ChangeToManyou(GameEntity creep)
    {
        Vector3 pos = GetRandomPos();
        Vector3 dir = pos - creep.position.value;
        dir.Normalize();
        creep.moveDir.value = dir;
        ReplaceCreepStatus(creep, CreepStatus.Manyou);
    }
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

    private void SubCount(GameEntity entity)
    {
        // The per-level counts feed the respawn quotas in CreepRespawnSystem and are clamped at 0.
        // creepCount is decremented for every level, including levels other than 1 to 3.
        if (entity.level.value == 1)
        {
            SingletonMono<GameController>.Instance.Creep1Count--;
            if (SingletonMono<GameController>.Instance.Creep1Count <= 0)
            {
                SingletonMono<GameController>.Instance.Creep1Count = 0;
            }
        }
        else if (entity.level.value == 2)
        {
            SingletonMono<GameController>.Instance.Creep2Count--;
            if (SingletonMono<GameController>.Instance.Creep2Count <= 0)
            {
                SingletonMono<GameController>.Instance.Creep2Count = 0;
            }
        }
        else if (entity.level.value == 3)
        {
            SingletonMono<GameController>.Instance.Creep3Count--;
            if (SingletonMono<GameController>.Instance.Creep3Count <= 0)
            {
                SingletonMono<GameController>.Instance.Creep3Count = 0;
            }
        }

        SingletonMono<GameController>.Instance.creepCount--;
    }
    private void RandomAngle(GameEntity creep, NpcStruct npcStruct)
    {
        float a = npcStruct.NPCEscapeAngle1;
        float b = npcStruct.NPCEscapeAngle2;

        // Random sign from (-1) to the power 0 or 1, so bounds 20 and 40 might give 30 or -30
        // degrees about the y axis. time is reset directly because the status may already be
        // Taopao, in which case CreepStatusSystem sees no change.
        float randomD = RandomHelper.Range(a, b);

        int randomSign = RandomHelper.Range(0, 2);
        randomD *= Mathf.Pow(-1, randomSign);

        creep.ReplaceTime(npcStruct.NPCEscapeTime);
        creep.moveDir.value = Quaternion.Euler(0, randomD, 0) * creep.moveDir.value;
    }

    private void ReplaceCreepStatus(GameEntity creep, CreepStatus creepStatus)
    {
        // Only a real change is written, so CreepStatusSystem doesn't reset the timer on every
        // pass.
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
        // Builds an inward wall normal: x past +sceneL gives x -1, x past -sceneL gives x +1, and
        // z against sceneW sets the y component the same way. A corner gives e.g. (-1,-1), and the
        // 0.0001 margin counts a position exactly on the edge as outside.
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
        // The normal is normalized first, so a corner normal (-1,-1) reflects about the diagonal.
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
            // A facing parallel to the wall (dot 0) would reflect to itself, so the normal is
            // added instead: facing (0,1) at normal (-1,0) becomes (-1,1), which is not unit
            // length. Otherwise the facing is reflected, e.g. (1,0.5) becomes (-1,0.5).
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
}
