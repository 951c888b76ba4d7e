/*
 * A singleton component that calls its LogicUpdate on every fixed physics step; StartGame, EndGame
 * and each update method have empty bodies.
 */
using UnityEngine;

public class LockStepController : SingletonMono<LockStepController>
{

    public void StartGame()
    {
    }

    public void EndGame()
    {

    }

    void FixedUpdate()
    {
        this.LogicUpdate();
    }

    void LogicUpdate()
    {

    }


    void TurnRunning()
    {

    }

    void TurnUpdate()
    {

    }
}
