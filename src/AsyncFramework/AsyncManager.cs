using System.Threading;

namespace AsyncFramework
{
    /// <summary>
    /// Runs IAsyncTask steps. BeforeAsync and AfterAsync run on the calling thread; DoAsync runs on
    /// a background thread, and the step it returns is posted to SystemMessageQueue as an
    /// AsyncTaskMessage, so the main thread's queue loop calls ExecuteAsyncTask(state, task) to go
    /// on. A DoAsync that returns DoAsync again reaches the queue loop, which rejects it.
    /// </summary>
    public class AsyncManager
    {
        public static readonly AsyncManager Instance = new AsyncManager();

        private AsyncManager()
        {
        }

        /// <summary>
        /// Starts a task at its Before step.
        /// </summary>
        public void ExecuteAsyncTask(IAsyncTask asyncTask)
        {
            ExecuteAsyncTask(AsyncState.BeforeAsync, asyncTask);
        }

        /// <summary>
        /// Runs the task from the given step until it must wait for a background step or is done.
        /// </summary>
        public void ExecuteAsyncTask(AsyncState state, IAsyncTask asyncTask)
        {
            while (true)
            {
                switch (state)
                {
                    case AsyncState.BeforeAsync:
                        state = asyncTask.BeforeAsyncTask();
                        break;
                    case AsyncState.AfterAsync:
                        state = asyncTask.AfterAsyncTask();
                        break;
                    case AsyncState.DoAsync:
                        ThreadPool.QueueUserWorkItem(_ => RunInBackground(asyncTask));
                        return;
                    default:
                        return;
                }
            }
        }

        private void RunInBackground(IAsyncTask asyncTask)
        {
            AsyncState next = asyncTask.DoAsyncTask();
            SystemMessageQueue.Instance.Offer(new AsyncTaskMessage { State = next, AsyncTask = asyncTask });
        }
    }
}
