// Ids of the events the client's own connection puts on the message queue, next to the server's ids.
namespace Framework
{
    /// <summary>
    /// Kept far above the server's ids (ServerMessage and the request ids), so the two never meet in
    /// the dispatcher. A failed connect arrives as C_SOCKET_CLOSE; nothing sends C_SOCKET_CONNECT_ERROR
    /// yet, but LoginScene listens for it.
    /// </summary>
    public static class ClientMessage
    {
        public const int C_SOCKET_CONNECTED = 10001;
        public const int C_SOCKET_CONNECT_ERROR = 10002;
        public const int C_SOCKET_CLOSE = 10003;
        /// <summary>
        /// A line of text from the connection thread (the body is the string), logged by SystemHandler.
        /// </summary>
        public const int C_CUSTOM_MESSAGE = 10004;
    }
}
