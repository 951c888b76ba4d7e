/*
 * Turns battle messages from the server into local notifications and state. Start battle forwards
 * the random seed, resource-loaded only notifies, and frame messages pass their frame list to
 * LockStepManager. End battle records the local user's score and increments the game count.
 * Room-data replies choose between re-entering a room and going to the lobby, while data-sync
 * errors are only logged with their frame index.
 */
using PureMVC.Interfaces;
using AutoGen;

using Framework.Message;
using Framework;
using UnityEngine;
using FishRun;


namespace FishRun
{
    /// <summary>
    /// 进入匹配
    /// </summary>
    public class BattleHandler : HandlerBase
    {
        protected override void RegisterMessages()
        {
            RegisterMessage(18, OnStartBattle);
            RegisterMessage(20, OnResourceLoaded);
            RegisterMessage(22, OnFrame);
            RegisterMessage(24, OnEndBattle);
            RegisterMessage(46, OnReacquireRoomData);
            RegisterMessage(50, OnDataSyncError);

        }

        private void OnStartBattle(IMessage obj)
        {
            var msg = obj as MessageElement;
            SCStartBattle p = msg.GetMessageBody() as SCStartBattle;
            Debug.Log("rec start battle");
            SendNotification("Battle.StartBattleSuccess", p.Seed);
        }

        private void OnResourceLoaded(IMessage obj)
        {
            Debug.Log("rec resource loaded");
            SendNotification("Battle.ResourceLoadedSuccess");
        }

        void OnFrame(IMessage obj)
        {
            var msg = obj as MessageElement;
            SCFrame p = msg.GetMessageBody() as SCFrame;
            // The whole FrameData list is handed over; LockStepManager files each frame by its own
            // index.
            LockStep.LockStepManager.Instance.ReciveFrame(p.FrameData);
        }

        void OnDataSyncError(IMessage obj)
        {
            var msg = obj as MessageElement;
            SCDataSyncError p = msg.GetMessageBody() as SCDataSyncError;
            var s = string.Format("第{0}帧出现问题！", p.FrameIndex);
            Debug.LogError(s);
        }


        void OnEndBattle(IMessage obj)
        {
            var msg = obj as MessageElement;
            SCEndBattle p = msg.GetMessageBody() as SCEndBattle;
            var userProxy = AppFacade.RetrieveProxy<UserProxy>();
            // Find returns null when the local user is absent from ScoreData. In that case the
            // stored score is kept, but GameCount still increases.
            var userdata = p.ScoreData.Find(r => r.Userid == userProxy.UserId);
            if (userdata != null)
            {
                Debug.LogFormat("userid:{0},score:{1}", userdata.Userid, userdata.Score);
                userProxy.CurParaAwardScore = userdata.Score;
            }
            userProxy.GameCount++;
            SendNotification("Battle.BattleEnded");
        }
        void OnReacquireRoomData(IMessage obj)
        {
            var msg = obj as MessageElement;
            SCReacquireRoomData p = msg.GetMessageBody() as SCReacquireRoomData;
            if (p.Result == 0)
            {
                var proxy = AppFacade.RetrieveProxy<RoomProxy>();
                // A successful reply with no players is treated like no room: the lobby is chosen
                // and the room data is not stored. A nonzero Result sends no notification at all.
                if (p.RoomData != null && p.RoomData.PlayerList != null && p.RoomData.PlayerList.Count > 0)
                {
                    proxy.SetRoomData(p.RoomData);
                    SendNotification("Battle.BattleIntoRoom");
                }
                else
                {
                    SendNotification("Battle.BattleIntoLobby");
                }

            }
        }

    }
}
