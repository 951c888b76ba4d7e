/*
 * Console driver for the async task framework: Main names the thread, hands a TestAsyncTask to
 * AsyncManager, then enters an endless polling loop. The loop takes one message per pass from the
 * locked SystemMessageQueue and passes each AsyncTaskMessage back to AsyncManager with its state,
 * so messages queued through Offer from any thread are handled on the thread running Run.
 * TestAsyncTask steps through Before, DoAsync, After and Done, printing at each step whether it
 * runs on a background thread.
 */
using System.Threading;
using System;
using System.Collections.Generic;

namespace AsyncFramework
{
    class Program
    {
        static void Main(string[] args)
        {
            Thread.CurrentThread.Name = "MainThread";

            Console.WriteLine(Thread.CurrentThread.IsBackground);
            TestAsyncTask tastAsyncTask = new TestAsyncTask();
            AsyncManager.Instance.ExecuteAsyncTask(tastAsyncTask);

            Run();

            Console.Read();
        }

        public static void Run()
        {
            while (true)
            {
                // Poll returns null when the queue is empty, so a pass with nothing queued just
                // falls through to the sleep.
                IInternalMessage message = SystemMessageQueue.Instance.Poll();
                if (message != null)  //说明有新消息
                {
                    int messageId = message.GetMessageId();

                    // Message ids other than ASYNC_MESSAGE_ID match no case and are dropped
                    // without notice.
                    switch (messageId)
                    {
                        case AsyncTaskMessage.ASYNC_MESSAGE_ID:
                            {
                                AsyncTaskMessage asyncTaskMessage = message as AsyncTaskMessage;
                                AsyncState state = asyncTaskMessage.State;
                                IAsyncTask asyncTask = asyncTaskMessage.AsyncTask;

                                // Nothing catches this exception, so it ends Run and with it the
                                // whole message loop.
                                if (state == AsyncState.DoAsync)
                                {
                                    //doAsync里面继续开启异步，导致死循环
                                    throw new ApplicationException(string.Format("asyncTask:{0} [DoAsyncTask] infinite loop.", asyncTask.GetType().FullName));
                                }
                                // Any other state goes back to AsyncManager, and the call is made
                                // from this polling thread.
                                AsyncManager.Instance.ExecuteAsyncTask(state, asyncTask);
                            }
                            break;
                    }
                }
                // The 10 ms sleep keeps the loop from spinning. Only one message is handled per
                // pass, so a backlog of 50 messages takes at least about 500 ms to drain.
                Thread.Sleep(10);
            }
        }
    }

    public class SystemMessageQueue
    {
        public static readonly SystemMessageQueue Instance = new SystemMessageQueue();

        Queue<IInternalMessage> messageQueue = new Queue<IInternalMessage>();

        public void Offer(IInternalMessage internalMessage)
        {
            // lock(this) guards the Queue, which is not thread-safe on its own, so Offer and Poll
            // can be called from different threads.
            lock (this)
            {
                messageQueue.Enqueue(internalMessage);
            }
        }

        public IInternalMessage Poll()
        {
            lock (this)
            {
                // Poll returns null instead of blocking when the queue is empty.
                if (messageQueue.Count == 0)
                {
                    return null;
                }

                return messageQueue.Dequeue();
            }
        }
    }

    public class TestAsyncTask : IAsyncTask
    {
        public AsyncState BeforeAsyncTask()
        {
            Console.WriteLine("BeforeAsyncTask  " + Thread.CurrentThread.IsBackground);
            return AsyncState.DoAsync;
        }
        public AsyncState DoAsyncTask()
        {
            Console.WriteLine("DoAsyncTask  " + Thread.CurrentThread.IsBackground);
            return AsyncState.AfterAsync;
        }
        public AsyncState AfterAsyncTask()
        {
            Console.WriteLine("AfterAsyncTask  " + Thread.CurrentThread.IsBackground);
            return AsyncState.Done;
        }
    }
}
