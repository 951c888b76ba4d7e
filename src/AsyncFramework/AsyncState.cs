namespace AsyncFramework
{
    /// <summary>
    /// The step an IAsyncTask runs next: Before on the caller's thread, DoAsync on a background
    /// thread, AfterAsync back on the main thread; Done ends it.
    /// </summary>
    public enum AsyncState
    {
        BeforeAsync,
        DoAsync,
        AfterAsync,
        Done,
    }
}
