/*
 * Runs the newbie scene with host scene "NewbieScene_1" and shows NoviceUI once creation
 * completes. Activation waits for a three-second countdown in OnUpdate. Once activated, the scene
 * starts the first newbie task, Init1.
 */
using Framework;
using Framework.Network;
using System;
using UnityEngine;


namespace FishRun
{
    /// <summary>
    /// 新手场景
    /// </summary>
    public class NewBieScene : SceneBase
    {
        /// <summary>
        /// This is a countdown in seconds that is decremented by Time.deltaTime; canActiveScene
        /// turns true below 0.
        /// </summary>
        float time = 3;

        protected override void OnCreate()
        {
            SetHostScene("NewbieScene_1");
        }

        protected override void OnCreateComplete()
        {
            UIManager.Show<NoviceUI, NoviceMediator>(UILayer.BASE_LAYER, true);
        }

        void LoadResource()
        {

        }

        protected override void OnDestroy()
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        protected override void OnSceneActived()
        {
            base.OnSceneActived();
            Singleton<NewBieController>.Instance.StartNewBieTask(Framework.NewBieDefine.TaskID.Init1);
        }

        protected override bool canActiveScene
        {
            get
            {
                return time < 0;
            }
        }

        protected override void OnUpdate()
        {
            time -= Time.deltaTime;
        }
    }
}
