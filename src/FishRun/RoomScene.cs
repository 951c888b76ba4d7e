/*
 * Runs the matchmaking scene: it shows RoomUI with its mediator on completion and unloads unused
 * assets with a forced GC on destroy.
 */
using System;
using UnityEngine;

namespace FishRun
{
    /// <summary>
    /// 匹配场景。
    /// </summary>
    public class RoomScene : SceneBase
    {
        protected override void OnCreate()
        {
            SetHostScene();
        }

        protected override void OnDestroy()
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        protected override void OnCreateComplete()
        {
            UIManager.Show<RoomUI, RoomMediator>(UILayer.BASE_LAYER,true);
        }
    }
}
