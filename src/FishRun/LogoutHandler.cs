/*
 * Handles the logout reply. On success it deletes from PlayerPrefs the login token that the
 * registration handlers save, then sends "Logout.LogoutSuccess"; any other Result sends the
 * failure notification.
 */
using Framework;
using Framework.Protocol;
using UnityEngine;

namespace FishRun
{
    public class LogoutHandler : HandlerBase
    {
        public LogoutHandler() {}

        protected override void RegisterMessages()
        {
            RegisterMessage((int)ServerMessage.S_LOGOUT, OnLogout);
        }
        
        void OnLogout(IMessage obj)
        {
            Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
            AutoGen.SCLogout body = msgElement.GetMessageBody() as AutoGen.SCLogout;
            if (body.Result == 0)
            {
                PlayerPrefs.DeleteKey("FishLoginTokenKey");
                SendNotification("Logout.LogoutSuccess");
            }
            else
            {
                SendNotification("Logout.LogoutFailed");
            }
        }
    }
}
