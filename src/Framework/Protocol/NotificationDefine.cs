namespace Framework.Protocol
{
    /// <summary>
    /// Notification names of the system award push (SystemAwardHandler).
    /// </summary>
    public static class NotificationDefine
    {
        /// <summary>A new appearance (skin) was awarded; the body is where the tip appears.</summary>
        public const string AddApperance = "NotificationDefine.AddApperance";
    }
}
