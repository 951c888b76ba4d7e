/*
 * 消息 队列 
 * 处理延时消息队列
 */

using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using XFootball.Framework.Message;

namespace XFootball.Framework.Message 
{
    public class MessageDispatcher : Singleton<MessageDispatcher>
    {


        /// <summary>
        /// Any delay of zero or less sends at once, so this value takes the immediate path.
        /// </summary>
        public static float SEND_MSG_IMMEDIATELY = 0;
        public static int NO_ADDITIONAL_INFO = 0;
        public static int SENDER_ID_IRRELEVANT = -1;
        //优先队列存储所有延迟的 Telegraph
        private PriorityQueue<Telegram> queue = new PriorityQueue<Telegram>(new TelegramCmp());
        /// <summary>
        /// 处理消息
        /// </summary>
        /// <param name="telegram"></param>
        void Discharge(BaseGameEntity receiver, Telegram telegram)
        {
            // A false return only logs a warning; the telegram is not retried or requeued.
            if (!receiver.HandleMessage(telegram))
            {
                UnityEngine.Debug.LogWarning("Message not handled!");
            }
        }
        /// <summary>
        /// 发送一个信息
        /// </summary>
        /// <param name="delay">延迟时间（秒）</param>
        /// <param name="senderID">发送者ID</param>
        /// <param name="receiverID">接收者ID</param>
        /// <param name="msg">信息事件枚举</param>
        /// <param name="additionalInfo">携带的信息</param>
        public void DispatchMsg(float delay, int senderID, int receiverID,
                    int msg, object additionalInfo = null)
        {
            //Get 信息发送的目标

            BaseGameEntity receiver = Singleton<Obsolete.EntityManager>.Instance.GetEntityFromID(receiverID);
            // The receiver must exist at send time, even for delayed messages; otherwise nothing
            // is queued.
            if (receiver == null)
            {
                UnityEngine.Debug.LogWarning("No Receiver with ID of: " + receiverID + " found!");
                return;
            }
            //create telegraph
            Telegram telegram = new Telegram(0, senderID, receiverID, msg, additionalInfo);

            //if there is no delay,route telegraph immediatetly
            if (delay <= 0.0f)
            {
              //若没有延时时间，立刻发送信息
                UnityEngine.Debug.Log(string.Format("Telegram dispatched at time: {0}, by {1} for {2}. Msg is {3}", UnityEngine.Time.time, senderID, receiverID, msg));
                Discharge(receiver, telegram);
            }
            else
            {
                //创建信息发送时间（当前时间+延迟）
                float currentTime = UnityEngine.Time.time;
                // Example: Time.time 10 and delay 2 give dispatchTime 12; only positive delays
                // reach this branch, so queued times are always above zero.
                telegram.dispatchTime = currentTime + delay;
              //压栈，弹出的是第一个要发送的信息
                queue.Push(telegram);
                UnityEngine.Debug.Log(string.Format("Delayed Telegram scheduled: {0}, by {1} for {2}. Msg is {3}", UnityEngine.Time.time, senderID, receiverID, msg));
            }
        }

        /// <summary>
        /// 解除延迟的信息
        /// </summary>
        public void DispatchDelayedMessages()
        {
            float currentTime = UnityEngine.Time.time;
            // Delivers every telegram already past due, reading the top each round, so it relies
            // on the earliest-due telegram sitting at the top; one due exactly now waits for a
            // later call because the test is strict. Delayed telegrams go out only when this
            // method is called.
            while (queue.Count > 0 && queue.Top().dispatchTime < currentTime
                && queue.Top().dispatchTime > 0)
            {
              //解除优先队列中的信息，
                Telegram telegram = queue.Pop();
                //获得接受者
                BaseGameEntity receiver = Obsolete.EntityManager.Instance.GetEntityFromID(telegram.receiver);
                //发送消息
                if (receiver == null)
                {
                    UnityEngine.Debug.LogWarning("No Receiver with ID of: " + telegram.receiver + " found!");
                    continue;
                }
                Discharge(receiver, telegram);
            }
        }
    }
}
