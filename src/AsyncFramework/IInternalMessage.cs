namespace AsyncFramework
{
    /// <summary>
    /// A message on the SystemMessageQueue; the main thread switches on its id.
    /// </summary>
    public interface IInternalMessage
    {
        int GetMessageId();
    }
}
