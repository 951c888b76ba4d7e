// The states of a connection's link, set by TcpConnection and watched by NetConnection's thread.
namespace Framework.Network
{
    /// <summary>
    /// Entering Connected or DisConnected is announced on the message queue (C_SOCKET_CONNECTED,
    /// C_SOCKET_CLOSE); a link still Connecting after the timeout is handed to HandleTimeout.
    /// </summary>
    public enum ConnectionState
    {
        NotConnected,
        Connecting,
        Connected,
        DisConnected,
    }
}
