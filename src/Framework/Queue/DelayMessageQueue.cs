// Messages held back until the main scene can show them, one popup at a time.
using System.Collections.Generic;
using Framework.Message;

namespace Framework.Queue
{
    public class DelayMessageQueue : Singleton<DelayMessageQueue>
    {
        private readonly Queue<IMessage> _queue = new Queue<IMessage>();

        public int Count
        {
            get { return _queue.Count; }
        }

        /// <summary>
        /// Holds a message (for instance a reward push that opens a popup) until the main scene asks
        /// for the next one.
        /// </summary>
        public void Enqueue(IMessage message)
        {
            if (message != null)
            {
                _queue.Enqueue(message);
            }
        }

        /// <summary>
        /// Dispatches the oldest held message, if any. Only one goes out per call: the popup it opens
        /// calls this again when it is closed.
        /// </summary>
        public void CheckMainSceneQueue()
        {
            if (_queue.Count == 0)
            {
                return;
            }
            Singleton<MessageDispatcher>.Instance.Dispatch(_queue.Dequeue());
        }

        public void Clear()
        {
            _queue.Clear();
        }
    }
}
