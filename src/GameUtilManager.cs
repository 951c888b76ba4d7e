/*
 * Runs a callback on a GameObject after a delay, using a coroutine on this component. Deactivating
 * this component's object cancels any callbacks still waiting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 辅助工具管理器
/// </summary>
public class GameUtilManager : MonoBehaviour
{
    public void DoActionLater(Action<GameObject> action, GameObject actor, float time)
    {
        StartCoroutine(this.DoAction(action, actor , time));
    }

    private IEnumerator DoAction(Action<GameObject> action, GameObject actor , float time)
    {
        yield return new WaitForSeconds(time);
        action(actor);
    }
}
