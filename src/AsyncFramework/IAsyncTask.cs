namespace AsyncFramework
{
    /// <summary>
    /// A job split into steps for AsyncManager; each step returns the step to run next.
    /// </summary>
    public interface IAsyncTask
    {
        AsyncState BeforeAsyncTask();

        AsyncState DoAsyncTask();

        AsyncState AfterAsyncTask();
    }
}
