/*
 * Forwards joystick events to the BattleInput singleton. A move is passed on when it differs from
 * the stored previous vector, and the end of a drag stops movement.
 */
using UnityEngine;

public class InputController : SingletonMono<InputController>
{
    private Vector2 old;

    public void OnJoystickMove(Vector2 move)
    {
        if (old != move)
        {
            Singleton<BattleInput>.Instance.Move(move);
        }
    }

    public void OnJoystickMoveStart(Vector2 move)
    {
        // The stored vector is reset to zero at both the start and the end of a drag.
        old = Vector2.zero;
    }

    public void OnJoystickMoveEnd(Vector2 move)
    {
        old = Vector2.zero;
        Singleton<BattleInput>.Instance.MoveStop();
    }
}
