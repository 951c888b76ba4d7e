using UnityEngine;

/// <summary>
/// Tuning values read as static fields. The Sq fields are computed once when the type initialises,
/// so changing a base value at runtime leaves its square stale.
/// </summary>
public class Prm
{
    //the width of the goal opening (in pixels)
    public static float GoalWidth = 100f;

    //the tempo of goalkeeper prediction (predicts trajectory of ball every ith frame
    //where i == FrameRate / KeeperPredictionTempo);
    public static int FrameRate = 60;

    // 分离控制力
    public static float SeparationCoefficient = 10;

    //这辆最大距离啊
    public static float ViewDistance = 30;

    /*===================================================
        BEGIN PARAMETERS CONTROLLING THE BEHAVIOR OF SOCCERTEAMS
        ====================================================*/

    //the number of horizontal divisions of the playing area
    public static int NumSupportSpotsX = 13;

    //the number of vertical divisions of the playing area
    public static int NumSupportSpotsY = 6;

    //when a team is controlling, the attacking position or 'hotspot'
    //with the highest score will be used by the attacking players as a
    //target. This constant is a bonus score added to a hotspot that is
    //within range of 1 player.
    public static float Spot_PassSafeScore = 2;

    //when a team is in control, a hotspot is given a bonus score if a
    //line drawn from the ball to that point does not intersect with
    //any opponents (providing a reasonable chance that they could score
    //from that position if the ball was passed to them)
    public static float Spot_CanScoreFromPositionScore = 1;

    //when the opposing team is in control, each hostspot is assigned
    //a score based on its distance from the controlling player.
    public static float Spot_DistFromControllingPlayerScore = 2;

    /// <summary>
    /// No initializer, so both start at 0.
    /// </summary>
    public static float Spot_ClosenessToSupportingPlayerScore;
    public static float Spot_AheadOfAttackerScore;

    //when a team is controlling the ball, more often than not the creation
    //and evaluation of the support spots will be ignored. This parameter
    //sets how frequently they will be updated based on the distance of the
    //ball from a goalmouth.
    public static int SupportSpotUpdateFreq = 1;

    //this is the chance a player will shoot at the goal given the opportunity
    //to do so, every update-step. So if a player has a shot opportunity for
    //20 steps, he will be four times more likely to take the shot than if he
    //only has 5 steps.
    public static float ChancePlayerAttemptsPotShot = 0.005f;

    //when a receiving player is ready to receive a ball he uses a cheap
    //trajectory prediction to estimate where the ball will be within
    //the next two time steps. If the position is outside of the pitch
    //boundaries a shot is taken or the player changes state accordingly.
    public static float ChanceOfUsingArriveTypeReceiveBehavior = 0.5f;

    /*===================================================
        BEGIN PARAMETERS REGARDING THE SOCCER BALL
        ====================================================*/

    //球的线性阻尼——初始化，分配ball-Delta速度*摩擦;
    public static float BallSize = 5;
    public static float BallMass = 1.0f;
    public static float Friction = -0.015f;

    /*===================================================
        BEGIN PARAMETERS REGARDING THE SOCCERPLAYERS
        ====================================================*/

    //how close can a goalkeeper stray from the goalmouth center
    public static float KeeperInBallRange = 10.0f;
    /// <summary>
    /// Squared so it can be compared with squared distances without a square root: 10 gives 100.
    /// </summary>
    public static float KeeperInBallRangeSq = KeeperInBallRange * KeeperInBallRange;

    //how close must the ball be to a receiver before he starts chasing it?
    public static float PlayerInTargetRange = 10;
    /// <summary>
    /// 10 squared gives 100.
    /// </summary>
    public static float PlayerInTargetRangeSq = PlayerInTargetRange * PlayerInTargetRange;

    public static float PlayerMass = 50.0f;

    //maximum amount of steering force a player can exert
    public static float PlayerMaxForce = 1.0f;

    //maximum speed a player can move
    public static float PlayerMaxSpeedWithBall = 1.2f;
    public static float PlayerMaxSpeedWithoutBall = 0.16f;

    //the player's max rotational speed in rads per second
    public static float PlayerMaxTurnRate = 1.2f;

    public static float PlayerScale = 1.0f;

    //when an opponent comes within this range the player will attempt to pass the ball
    //if a player is in possession and there is no support, he will attempt to
    //move into the open area away from any opponents
    public static float PlayerComfortZone = 60;
    /// <summary>
    /// 60 squared gives 3600.
    /// </summary>
    public static float PlayerComfortZoneSq = PlayerComfortZone * PlayerComfortZone;

    // the minimum distance the player must from the taggetted player before a kick can be made
    public static float PlayerKickingDistance = 32;
    /// <summary>
    /// 32 squared gives 1024.
    /// </summary>
    public static float PlayerKickingDistanceSq = PlayerKickingDistance * PlayerKickingDistance;

    //how many times per second the update function for each player is called
    public static int PlayerKickFrequency = 8;

    //the maximum passing force
    public static float MaxDribbleForce = 1.5f;
    public static float MaxShootingForce = 12.0f;
    public static float MaxPassingForce = 6.0f;

    //accuracy with which players can kick
    public static float PlayerKickingAccuracy = 0.99f;

    //number of times a pass request will be made by player to a team mate before it is abandoned
    public static int NumAttemptsToFindValidStrike = 5;

    public static float ShootArea = 200;
    /// <summary>
    /// 200 squared gives 40000.
    /// </summary>
    public static float ShootAreaSq = ShootArea * ShootArea;

    /*===================================================
        BEGIN PARAMETERS REGARDING THE SOCCERTEAMS
        ====================================================*/

    //the distance a player has to get from his home region before
    //he'll consider moving back
    public static float WithinRangeOfHome = 15;

    //how close to the supporting spot a player must get before he stops
    public static float WithinRangeOfSupportSpot = 15;
    /// <summary>
    /// 15 squared gives 225.
    /// </summary>
    public static float WithinRangeOfSupportSpotSq = WithinRangeOfSupportSpot * WithinRangeOfSupportSpot;

    //a player will not pass the ball unless there is another player within this distance
    public static float MinPassDist = 120;
    public static float GoalkeeperMinPassDist = 50;

    //the distance that the support attacker stays away from the hotspot when the team
    //is not in control of the ball
    public static float GoalKeeperTendingDistance = 20;

    //how close a goalkeeper must to a sweet spot in order to feel confident that he can
    //intercept a shot.
    public static float GoalKeeperInterceptRange = 100;
    /// <summary>
    /// 100 squared gives 10000.
    /// </summary>
    public static float GoalKeeperInterceptRangeSq = GoalKeeperInterceptRange * GoalKeeperInterceptRange;

    //a player only passes the ball if there is an opponent within this distance of him
    public static float BallWithinReceivingRange = 32;
    /// <summary>
    /// 32 squared gives 1024.
    /// </summary>
    public static float BallWithinReceivingRangeSq = BallWithinReceivingRange * BallWithinReceivingRange;

    /*===================================================
        BEGIN PARAMETERS REGARDING DEBUG RENDERING
        ====================================================*/

    //render player's state and role next to player's sprite
    //显示玩家当前的状态信息
    public static bool bStates = true;

    //render player's sprite's ID
    //render player's ID next to his sprite
    public static bool bIDs = true;

    //render the current regions of each team
    //render the support spots
    public static bool bSupportSpots = true;

    //display the current controlling team
    //show whether a team is in control/ tense
    public static bool bShowControllingTeam = true;

    //*显示每个球队的区域
    //为了绘制每一队的警戒铅笔区域
    public static bool bRegions = false;

    //*显示目标点，而不是实体。
    public static bool bViewTargets = false;

    //*突出显示目标是否有一个威胁
    //只有在执行开关代码时才显示带有红色矩形的目标
    public static bool bHighlightIfThreatened = false;

    //*防止任何物体物理穿透任何静态物体在空间壳或立方体形状的区域。
    public static bool bNonPenetrationConstraint = false;
}
