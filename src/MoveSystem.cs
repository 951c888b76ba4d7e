/*
 * Each fixed step, computes the movement vector of every live character that has a move direction
 * and a speed; PositionUpdateSystem adds that vector to the position. A character that has lost
 * control is moved by its hitDir. Any other character turns its facing toward the input at a
 * capped rate and always advances along that facing. Speed is the speed component, or while
 * accelerating a turbo value that grows with round time, plus the speed-up bonus and an extra
 * amount that grows with round time up to a cap.
 */
using Entitas;
using UnityEngine;
using LockStep;
using FishRun.Utils;

public class MoveSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> _group;
    readonly GameContext _game;
    DPlayerStruct _playerStruct;
    private StatusContext _status;
    readonly MapStruct _mapStruct;


    /// <summary>
    /// Fetched once through GetChange: value801 scales round time into extra speed, value802 caps
    /// that extra, and value803 scales round time into turbo growth.
    /// </summary>
    float value801;
    float value802;

    float value803;

    public MoveSystem(Contexts contexts)
    {
        _group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Character, GameMatcher.MoveDir, GameMatcher.Speed));
        _game = contexts.game;
        _playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
        _mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");
        _status = contexts.status;
        value801 = DGameUtil.GetChange(801);
        value802 = DGameUtil.GetChange(802);
        value803 = DGameUtil.GetChange(803);
    }

    public void Execute()
    {
        var entities = _group.GetEntities();
        foreach (var entity in entities)
        {
            if (entity.isDead)
            {
                continue;
            }
            if (entity.isLostControl)
            {
                OutOfControl(entity);
            }
            else
            {
                SimpleMove(entity);
            }
        }
    }

    private void OutOfControl(GameEntity entity)
    {
        var hitDir = entity.hitDir.value;

        // hitDir already holds speed times direction on the ground plane (x, z), so only the fixed
        // step is applied here. A hitDir of (4, 0) with a step of 0.05 moves 0.2 units.
        var newMovement = new Vector3(hitDir.x, 0, hitDir.y) * LockStepConst.fixedTime;
        entity.ReplaceMovement(newMovement);
    }

    /// <summary>
    /// Keeps the current movement direction but resets its length to one step at turbo speed plus
    /// any speed-up bonus; a zero movement stays zero because normalising it gives zero.
    /// </summary>
    private void Accelerate(GameEntity entity)
    {
        float speed = _mapStruct.TurboSpeed;
        if (entity.isSpeedUp)
        {
            speed += _mapStruct.SpeedUp;
        }
        var newMovement = entity.movement.value.normalized * speed * LockStepConst.fixedTime;
        entity.ReplaceMovement(newMovement);
    }

    private void SimpleMove(GameEntity e)
    {
        var speed = e.speed.value;//移动速度
        if (e.isAccelerate)
        {
            // While accelerating, this value replaces the base speed instead of adding to it.
            speed = _mapStruct.TurboSpeed + _status.gameTimeUniqueRound.value * value803;
        }
        if (e.isSpeedUp)
        {
            speed += _mapStruct.SpeedUp;
        }
        var moveDir = e.moveDir.value;
        var facing = e.facing.value;
        var angle = e.angle.value;
        Vector3 movement = Vector3.zero;
        // 附加速度 
        var extraSpeed = _status.gameTimeUniqueRound.value * value801;
        // With round time 20, value801 of 0.1 and value802 of 1.5, the product 2 is cut to 1.5.
        if (extraSpeed > value802)
        {
            extraSpeed = value802;
        }
        speed += extraSpeed;
        // Input below this tiny magnitude counts as none, and the character keeps moving along its
        // current facing at full speed instead of stopping.
        if (moveDir.magnitude > 0.00001f)//移动
        {
            moveDir.Normalize();
            Vector3 currFacing = new Vector3(BattleUtils.CutOff5(facing.x), 0, BattleUtils.CutOff5(facing.y));
            // angle is a turn rate in degrees per second: at 180 with a step of 0.05, the facing
            // can turn at most about 0.157 radians (9 degrees) per step. A maxMagnitudeDelta of 0
            // keeps the facing at unit length.
            float radianFix = angle * Mathf.Deg2Rad * LockStepConst.fixedTime;
            Vector3 facingFinal = Vector3.RotateTowards(currFacing, moveDir, radianFix, 0f);
            facingFinal.Normalize();
            facingFinal.x = BattleUtils.CutOff5(facingFinal.x);
            facingFinal.z = BattleUtils.CutOff5(facingFinal.z);
            // For example, speed 6 with a step of 0.05 gives 0.3 units along the facing.
            movement = facingFinal * speed * LockStepConst.fixedTime;
            e.ReplaceFacing(new Vector2(facingFinal.x, facingFinal.z));
            // The rotation is built from the same rounded facing that is stored, so the two stay
            // in agreement.
            var toRotation = Quaternion.LookRotation(facingFinal);
            e.ReplaceRotation(toRotation);
        }
        else
        {
            Vector3 facingNow = new Vector3(facing.x, 0, facing.y);
            facingNow = facingNow.normalized;
            movement = facingNow * speed * LockStepConst.fixedTime;
        }
        e.ReplaceMovement(movement);
    }
}
