/*
 * Handles replies to password login and token login. On a Result of 0, either path stores the
 * returned UserData in UserProxy before sending its success notification, so listeners can read
 * the user at once. Any other Result sends a failure notification.
 */
using Framework;
using Framework.Protocol;
using UnityEngine;

namespace FishRun
{
    public class LoginHandler : HandlerBase
    {
        public LoginHandler(){}
        
        protected override void RegisterMessages()
        {
            RegisterMessage((int)ServerMessage.S_LOGIN, OnLogin);
            RegisterMessage((int)ServerMessage.S_TOKENLOGIN, OnTokenLogin);
        }

        void OnLogin(IMessage obj)
        {
            Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
            AutoGen.SCLogin body = msgElement.GetMessageBody() as AutoGen.SCLogin;
            if (body.Result == 0)
            {
                Debug.Log("Login with id:" + body.UserData.UserId);
                UserProxy userVo = AppFacade.RetrieveProxy<UserProxy>();
                userVo.SetUserData(body.UserData);
                SendNotification("Login.LoginSuccess");
            }
            else
            {
                // Only the password login failure passes the result code to listeners; the token
                // login failure sends none.
                SendNotification("Login.LoginFailed",body.Result);
            }
        }
        
        void OnTokenLogin(IMessage obj)
        {
            Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
            AutoGen.SCTokenLogin body = msgElement.GetMessageBody() as AutoGen.SCTokenLogin;
            if (body.Result == 0)
            {
                Debug.Log("Token Login with Userid:" + body.UserData.UserId);
                UserProxy userVo = AppFacade.RetrieveProxy<UserProxy>();
                userVo.SetUserData(body.UserData);
                SendNotification("TokenLogin.LoginSuccess");
            }
            else
            {
                SendNotification("TokenLogin.LoginFailed");
            }
        }
    }
}
