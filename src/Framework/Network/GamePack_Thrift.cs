// Wire framing of the game link: [int32 length][int32 message id][Thrift binary body], big-endian.
using System;
using Communication;
using Framework;
using Framework.Message;
using Framework.Utils;
using Thrift.Protocol;
using UnityEngine;

namespace Framework.Network
{
    /// <summary>
    /// The length counts the id and the body (an empty struct is still one stop byte). Received
    /// bytes collect in a growing buffer until a whole frame is there, so a frame may arrive over
    /// any number of reads and one read may hold several frames.
    /// </summary>
    public class GamePack_Thrift : IGamePack
    {
        private const int HEADER_SIZE = 4;
        private const int ID_SIZE = 4;

        private byte[] _buffer = new byte[8192];
        /// <summary>
        /// Unread bytes are _buffer[_start .. _end).
        /// </summary>
        private int _start;
        private int _end;

        public void AddToBuffer(byte[] buf, int len)
        {
            if (len <= 0)
                return;
            if (_end + len > _buffer.Length)
            {
                // Move the unread bytes to the front, and grow only if they still don't fit.
                int unread = _end - _start;
                byte[] target = _buffer;
                if (unread + len > _buffer.Length)
                {
                    target = new byte[Math.Max(_buffer.Length * 2, unread + len)];
                }
                Array.Copy(_buffer, _start, target, 0, unread);
                _buffer = target;
                _start = 0;
                _end = unread;
            }
            Array.Copy(buf, 0, _buffer, _end, len);
            _end += len;
        }

        /// <summary>
        /// A frame with an id that has no message type is dropped with a warning and the next one
        /// is tried. A bad length throws, which ends the connection.
        /// </summary>
        public IMessage Decode()
        {
            while (_end - _start >= HEADER_SIZE)
            {
                int length = ByteUtil.BytesToInt(_buffer, _start);
                if (length < ID_SIZE)
                {
                    throw new InvalidOperationException("bad frame length " + length);
                }
                if (_end - _start < HEADER_SIZE + length)
                {
                    return null;
                }

                int msgId = ByteUtil.BytesToInt(_buffer, _start + HEADER_SIZE);
                int bodyStart = _start + HEADER_SIZE + ID_SIZE;
                int bodyLength = length - ID_SIZE;
                _start += HEADER_SIZE + length;
                if (_start == _end)
                {
                    // Only the indices go back; the frame's bytes stay in place until the next
                    // AddToBuffer.
                    _start = 0;
                    _end = 0;
                }

                TBase body = ThriftMessageHelper.CreateMessage(msgId);
                if (body == null)
                {
                    Debug.LogWarning("GamePack_Thrift: no message type for id " + msgId);
                    continue;
                }
                ThriftSerialize.DeSerialize(body, _buffer, bodyStart, bodyLength);
                return new MessageElement(msgId, body);
            }
            return null;
        }

        public byte[] Encode(IMessage msg)
        {
            MessageElement element = (MessageElement)msg;
            int msgId = element.GetMessageId();
            byte[] body = ThriftSerialize.Serialize((TBase)element.GetMessageBody());

            byte[] data = new byte[HEADER_SIZE + ID_SIZE + body.Length];
            Array.Copy(ByteUtil.IntToBytes(ID_SIZE + body.Length), 0, data, 0, HEADER_SIZE);
            Array.Copy(ByteUtil.IntToBytes(msgId), 0, data, HEADER_SIZE, ID_SIZE);
            Array.Copy(body, 0, data, HEADER_SIZE + ID_SIZE, body.Length);
            return data;
        }
    }
}
