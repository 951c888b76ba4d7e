/*
 * Plain data record of world and level tuning: world bounds, star spawning and pickup, spawn and
 * respawn positions and times, escape, bite, timing, mana, NPC counts, camera offsets, speeds,
 * mass and scores. All fields are public with no initializers, so numbers start at 0, the bool at
 * false and the lists at null until they are assigned.
 */
using System.Collections.Generic;


public class WorldConfig
{
    /// <summary>
    /// The bounds are two integer corner pairs, while worldSizeX and worldSizeY below are floats;
    /// nothing here keeps the two in agreement.
    /// </summary>
    public int worldLeftX;
    public int worldLeftY;
    public int worldRightX;
    public int worldRightY;

    public float starUpdateTime;
    public int starUpdateNum;
    public int starCount;   // 星星数量

    public int startPower;
    /// <summary>
    /// Lists stay null until they are assigned, so readers must allow for a missing list.
    /// </summary>
    public List<int> bornPosList;
    public List<int> resurgencePosList;

    public float arrestTime;

    public float foodOffsetX;
    public float foodOffsetY;

    // 逃跑
    public float escapeSpeed;
    public int escapeProb;
    public float escapeTime;

    public List<int> smallFishFactorList;
    public List<int> bigFishFactorList;
    
    public float biteTailCD;
    
    public float starAdsorbRadius;    // 星星吸附半径
    public float starAdsorbSpeed;     // 星星吸附速度

    public int GameTime;     // 游戏时间

    public List<float> dayTime;     // day time

    public int cancleDeform;        // 退出关卡饱腹值

    public List<int> AddManaPercent;
    public List<int> initItemList;
    public List<int> NPCCount;
    public List<int> NPCBornPos;
    public bool isStartLevelOne;
    public int initMana;
    public int InitManaWhenNewbie;
    public List<int> ParagraphAwardSocre;

    public float cameraOffsetX;    // 相机x偏移,只能摄像机x，z曲线变化，来回影响星星和鱼的位置
    public float cameraOffsetY;
    public float cameraAngle;     // 相机偏移的欧拉角度

    public float trapRestoreTime; // 陷阱恢复时间

    public float playerSpeed;   // 玩家速度
    public float playerRotateSpeed;   // 玩家角速度

    /// <summary>
    /// Creep speeds come as a pair plus a change time, while the rotation speed is a single value.
    /// </summary>
    public float creepSpeed1;
    public float creepSpeed2;
    public float creepSpeedChangeTime;
    public float creepRotateSpeed;
    
    public int massInit;
    public int massReduce;

    public int initScore;
    public int awardScore;
    public int killCatScore;
    public int deadScore;
    public float worldSizeX;
    public float worldSizeY;

    public float creepRespawnTime;
    public int creepRespawnCount;

    public float playerRespawnTime;
}
