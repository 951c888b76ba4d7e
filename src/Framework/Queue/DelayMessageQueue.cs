// Messages held back until the main scene can show them, one popup at a time.
namespace Framework.Queue
{
    public class DelayMessageQueue : Singleton<DelayMessageQueue>
    {
        /// <summary>
        /// Would dispatch the oldest held message (a reward push that opens a popup); nothing holds
        /// one here, so there is none to send.
        /// </summary>
        public void CheckMainSceneQueue()
        {
        }
    }
}
