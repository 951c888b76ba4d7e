// The codec a connection uses to turn messages into bytes on the wire and back.
using Framework;

namespace Framework.Network
{
    /// <summary>
    /// AddToBuffer and Decode run on the socket's read thread, Encode on the sending thread; an
    /// implementation must not share state between the two sides.
    /// </summary>
    public interface IGamePack
    {
        /// <summary>
        /// Appends the first len bytes of buf. The caller reuses buf, so the bytes are copied.
        /// </summary>
        void AddToBuffer(byte[] buf, int len);

        /// <summary>
        /// Takes one whole message from the buffered bytes, or returns null when the rest is not
        /// complete yet.
        /// </summary>
        IMessage Decode();

        byte[] Encode(IMessage msg);
    }
}
