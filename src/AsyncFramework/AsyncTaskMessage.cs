/*
 * Message that carries an async task and its next state, under the fixed dispatch id 100.
 */
namespace AsyncFramework
{
    public class AsyncTaskMessage : IInternalMessage
    {
        public const int ASYNC_MESSAGE_ID = 100;

        public AsyncState State { get; set; }
        public IAsyncTask AsyncTask { get; set; }

        public int GetMessageId()
        {
            return ASYNC_MESSAGE_ID;
        }
    }
}
