// The queue between the connection threads (and the local server) and the main thread, where Main drains it each frame.
using System.Collections.Generic;

namespace Framework.Queue
{
    public class MessageQueue
    {
        /// <summary>
        /// Created with the class, so threads racing for the first use still share one queue.
        /// </summary>
        public static readonly MessageQueue Instance = new MessageQueue();

        private readonly Queue<IMessage> _queue = new Queue<IMessage>();
        private readonly object _lock = new object();

        private MessageQueue()
        {
        }

        public int Count
        {
            get
            {
                lock (_lock)
                {
                    return _queue.Count;
                }
            }
        }

        /// <summary>
        /// Safe from any thread. A null message is ignored.
        /// </summary>
        public void Enqueue(IMessage message)
        {
            if (message == null)
            {
                return;
            }
            lock (_lock)
            {
                _queue.Enqueue(message);
            }
        }

        public bool TryDequeue(out IMessage message)
        {
            lock (_lock)
            {
                if (_queue.Count > 0)
                {
                    message = _queue.Dequeue();
                    return true;
                }
            }
            message = null;
            return false;
        }

        public void Clear()
        {
            lock (_lock)
            {
                _queue.Clear();
            }
        }
    }
}
