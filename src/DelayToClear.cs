/*
 * Counts DeleteTime down by the fixed lockstep step on each frame. At zero it marks the entity
 * dead, lowers the controller's cheese count and destroys its own GameObject.
 */
using System;
using UnityEngine;
using EZObjectPools;
using FishRun;

public class DelayToClear : MonoBehaviour
{
    public GameEntity GameEntityObj;
    public float DeleteTime;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        DeleteTime -= LockStep.LockStepConst.fixedTime;
        try
        {
            if (DeleteTime <= 0)
            {
                GameEntityObj.isDead = true;
                SingletonMono<GameController>.Instance.cheeseCount--;
                Destroy(this.gameObject);
            }
        }
        catch (System.Exception)
        {
            // If that work throws, for example with GameEntityObj null, the object is still
            // destroyed.
            Destroy(this.gameObject);
        }

    }
}
