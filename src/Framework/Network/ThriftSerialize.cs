// Thrift struct <-> bytes, in the Thrift binary protocol, for messages, frame commands and config tables.
using Thrift.Protocol;
using Thrift.Transport;

namespace Communication
{
    /// <summary>
    /// Both directions use TBinaryProtocol over an in-memory buffer, so bytes written by Serialize
    /// read back with DeSerialize on any side of the link.
    /// </summary>
    public static class ThriftSerialize
    {
        public static byte[] Serialize(TBase obj)
        {
            TMemoryBuffer buffer = new TMemoryBuffer();
            TProtocol protocol = new TBinaryProtocol(buffer);
            obj.Write(protocol);
            return buffer.GetBuffer();
        }

        /// <summary>
        /// Fills the given object from the bytes and returns it. Bytes that end before the struct
        /// does throw a TTransportException.
        /// </summary>
        public static T DeSerialize<T>(T obj, byte[] data) where T : TBase
        {
            return DeSerialize(obj, data, 0, data.Length);
        }

        /// <summary>
        /// Reads the struct from data[offset .. offset + count).
        /// </summary>
        public static T DeSerialize<T>(T obj, byte[] data, int offset, int count) where T : TBase
        {
            byte[] body = data;
            if (offset != 0 || count != data.Length)
            {
                body = new byte[count];
                System.Array.Copy(data, offset, body, 0, count);
            }
            TMemoryBuffer buffer = new TMemoryBuffer(body);
            TProtocol protocol = new TBinaryProtocol(buffer);
            obj.Read(protocol);
            return obj;
        }
    }
}
