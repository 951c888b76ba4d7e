/*
 * Handles ping replies, socket closure and custom debug messages. A ping reply turns the echoed
 * tick into a round-trip time in milliseconds for "Game.Ping". A closed socket shows an alert
 * whose button quits the application, and a custom message is logged in green.
 */
using Framework;
using Framework.GUI;
using Framework.Network;
using Framework.Protocol;
using UnityEngine;
using PureMVC.Interfaces;

namespace FishRun
{
    public class SystemHandler : HandlerBase
    {
        public SystemHandler() {}
        
        static System.Action pingRequsetAction;
        
        protected override void RegisterMessages()
        {
            RegisterMessage((int)ServerMessage.S_PING, OnPing);
            RegisterMessage(ClientMessage.C_SOCKET_CLOSE, OnSocketClose);
            RegisterMessage(ClientMessage.C_CUSTOM_MESSAGE, OnCustomMessage);
        }
        
        void OnPing(IMessage obj)
        {
            Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
            AutoGen.SCPing body = msgElement.GetMessageBody() as AutoGen.SCPing;
            if (body != null)
            {
               // Tick is subtracted from realtimeSinceStartup in milliseconds, so it must have
               // been stamped the same way. For example, a tick of 12000 read at 12085 gives a
               // ping of 85.
               int requestStamp = body.Tick;
               int curStamp = (int)(Time.realtimeSinceStartup * 1000);
               int ping = curStamp - requestStamp;
               SendNotification("Game.Ping", ping); 
            }
            else
            {
                Debug.LogError("ERROR :Message is not ScPing!");
            }
        }
        
        void OnSocketClose(IMessage obj)
        {
            AlertBox alert = new AlertBox();
            // Confirming the alert quits the application.
            alert.Alert("警告", "网络连接已中断！", () =>
            {
                Application.Quit();
            },"确定");
        }
        
        void OnCustomMessage(IMessage obj)
        {
            Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
            // The body is read as a string and logged wrapped in Unity rich-text color tags.
            string customMessage = msgElement.GetMessageBody() as string;
            Debug.LogFormat("<color=green> {0} </color>",customMessage);
        }
    }
}
