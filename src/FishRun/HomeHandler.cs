/*
 * Handles the server's rename and rank-list replies. A Result of 0 stores the new name or the rank
 * list in UserProxy and then sends the matching success notification. Any other value sends the
 * failure notification.
 */
using AutoGen;
using Framework;
using Framework.Network;
using Framework.Message;
using FishRun.Protocol;
using UnityEngine;

namespace FishRun
{
    public class HomeHandler : HandlerBase
    {
        public HomeHandler(){}
        
        protected override void RegisterMessages()
        {
            RegisterMessage((int)ServerMessage.S_CLIENT_RENAME, OnUserReName);
            RegisterMessage((int)ServerMessage.S_GET_RANKLIST, OnRankList);
        }

        void OnUserReName(IMessage obj)
        {
            MessageElement msgElement = obj as MessageElement;
            SCRename body = msgElement.GetMessageBody() as SCRename;
            if (body.Result == 0)
            {
                UserProxy user = AppFacade.RetrieveProxy<UserProxy>();
                // The UI learns the new name through UserProxy, so it is written before the
                // notification goes out.
                user.UserName = body.Name;
                SendNotification("User.RenameSuccess");
            }
            else
            {
                SendNotification("User.RenameFailed");
            }
        }

        void OnRankList(IMessage obj)
        {
            MessageElement msgElement = obj as MessageElement;
            SCGetRank body = msgElement.GetMessageBody() as SCGetRank;
            if (body.Result == 0)
            {
                UserProxy user = AppFacade.RetrieveProxy<UserProxy>();
                user.SetRankVo(body.RankList);
                SendNotification("Rank.GetSuccess");
            }
            else
            {
                SendNotification("Rank.GetFailed");
            }
        }
    }
}
