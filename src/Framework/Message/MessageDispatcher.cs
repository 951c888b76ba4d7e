// Routes each message from the queue to the callbacks registered for its id (handlers and scenes); used on the main thread.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework.Message
{
    public class MessageDispatcher : Singleton<MessageDispatcher>
    {
        private readonly Dictionary<int, List<Action<IMessage>>> _callbacks = new Dictionary<int, List<Action<IMessage>>>();

        /// <summary>
        /// An id may have several callbacks; they run in the order they were registered. Registering
        /// the same callback again adds it again.
        /// </summary>
        public void RegistMessage(int msgId, Action<IMessage> callback)
        {
            if (callback == null)
            {
                return;
            }
            List<Action<IMessage>> list;
            if (!_callbacks.TryGetValue(msgId, out list))
            {
                list = new List<Action<IMessage>>();
                _callbacks.Add(msgId, list);
            }
            list.Add(callback);
        }

        /// <summary>
        /// Calls every callback of the message's id. A callback that throws is logged and the others
        /// still run. Returns false when nothing listens to that id.
        /// </summary>
        public bool Dispatch(IMessage message)
        {
            if (message == null)
            {
                return false;
            }
            List<Action<IMessage>> list;
            if (!_callbacks.TryGetValue(message.GetMessageId(), out list) || list.Count == 0)
            {
                Debug.LogWarning("no handler for message " + message.GetMessageId());
                return false;
            }
            // A snapshot, because a callback may register callbacks.
            foreach (Action<IMessage> callback in list.ToArray())
            {
                try
                {
                    callback(message);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return true;
        }

        public void Clear()
        {
            _callbacks.Clear();
        }
    }
}
