using Framework;
using Framework.Protocol;
using UnityEngine;

namespace FishRun
{
    /// <summary>
    /// Receives the server's sign-in list reply; nothing else is registered here.
    /// </summary>
    public class DailySignInHandler : HandlerBase
    {
        public DailySignInHandler() {}

        protected override void RegisterMessages()
        {
            RegisterMessage((int)ServerMessage.S_SIGNINLIST_BACK, OnSignInResponse);
        }
        
        /// <summary>
        /// Casts without checking type; only a MessageElement is read. A success records the
        /// player's login days as the signed-in days and opens the sign-in window.
        /// </summary>
        void OnSignInResponse(IMessage obj)
        {
            Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
            if (msgElement != null)
            {
                AutoGen.SCGetSignInList body = msgElement.GetMessageBody() as AutoGen.SCGetSignInList;
                if (body.Result == 0)
                {
                    UserProxy userProxy = AppFacade.RetrieveProxy<UserProxy>();
                    userProxy.SetSignInDays(userProxy.LoginDays);
                    UIManager.Show<DailySignInUI, DailySignInMediator>(UILayer.WINDOW_LAYER);
                }
            }
        }
    }
}
