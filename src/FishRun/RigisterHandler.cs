/*
 * Handles replies for tourist registration, phone verification codes and phone registration. On a
 * Result of 0, both registration paths save the server token and the login type in PlayerPrefs,
 * store the returned UserData in UserProxy, and then notify. The verification reply only reports
 * success or failure.
 */
using Framework;
using Framework.Protocol;
using UnityEngine;
using HotFix;

namespace FishRun
{
    public class RigisterHandler : HandlerBase
    {
        public RigisterHandler() {}

        protected override void RegisterMessages()
        {
            RegisterMessage((int)ServerMessage.S_TOURIST, OnTouristRigister);
            RegisterMessage((int)ServerMessage.S_PHONEVERIFICATION, OnVerificationCheck);
            RegisterMessage((int)ServerMessage.S_PHONERIGISTER, OnRigister);
        }
        
        void OnTouristRigister(IMessage obj)
        {
            Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
            AutoGen.SCTourist body = msgElement.GetMessageBody() as AutoGen.SCTourist;
            if (body.Result == 0)
            {
                Debug.Log("TouristRigister with token:" + body.Token);
                // The token is stored under the same key that LogoutHandler deletes. The login
                // type is stored as the LoginType member's name.
                PlayerPrefs.SetString("FishLoginTokenKey", body.Token);
                PlayerPrefs.SetString("LoginTypeKey", LoginType.TouristLogin.ToString());
                UserProxy userVo = AppFacade.RetrieveProxy<UserProxy>();
                userVo.SetUserData(body.UserData);
                SendNotification("Tourist.RigisterSuccess");
            }
            else
            {
                SendNotification("Tourist.RigisterFailed");
            }
        }

        /// <summary>
        /// Nothing from this reply is kept; listeners only learn whether the request succeeded.
        /// </summary>
        void OnVerificationCheck(IMessage obj)
        {
            Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
            AutoGen.SCVerificationCode body = msgElement.GetMessageBody() as AutoGen.SCVerificationCode;
            if (body.Result == 0)
            {
                SendNotification("Verification.GetSuccess");
            }
            else
            {
                SendNotification("Verification.GetFailed");
            }
        }

        void OnRigister(IMessage obj)
        {
            Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
            AutoGen.SCPhoneRigister body = msgElement.GetMessageBody() as AutoGen.SCPhoneRigister;
            if (body.Result == 0)
            {
                Debug.Log("phoneRigister with token:" + body.Token);
                PlayerPrefs.SetString("FishLoginTokenKey", body.Token);
                // Same steps as the tourist path, but it records the phone-number login type.
                PlayerPrefs.SetString("LoginTypeKey", LoginType.PhoneNumberLogin.ToString());
                UserProxy userVo = AppFacade.RetrieveProxy<UserProxy>();
                userVo.SetUserData(body.UserData);
                SendNotification("Phone.RigisterSuccess");
            }
            else
            {
                SendNotification("Phone.RigisterFailed");
            }
        }
    }
}
