// Stand-in for the Thrift 0.9.3 C# runtime: transports (base, in-memory buffer).
using System.IO;

namespace Thrift.Transport
{
    public class TTransportException : TException
    {
        public enum ExceptionType
        {
            EndOfFile
        }

        /// <summary>
        /// The type is dropped in this stub, unlike Thrift, whose exception keeps it and has more
        /// kinds than EndOfFile.
        /// </summary>
        public TTransportException(ExceptionType type, string message = null) : base(message)
        {
        }
    }

    public abstract class TTransport
    {
        public abstract int Read(byte[] buf, int off, int len);
        public abstract void Write(byte[] buf, int off, int len);

        // Reads exactly len bytes or throws EndOfFile.
        public int ReadAll(byte[] buf, int off, int len)
        {
            int got = 0;
            while (got < len)
            {
                int ret = Read(buf, off + got, len - got);
                if (ret <= 0)
                {
                    throw new TTransportException(TTransportException.ExceptionType.EndOfFile,
                        "Cannot read, Remote side has closed");
                }
                got += ret;
            }
            return got;
        }
    }

    // Bytes written are appended; reads start at the beginning and move forward on their own.
    public class TMemoryBuffer : TTransport
    {
        private readonly MemoryStream _stream;
        private long _readPos;

        public TMemoryBuffer()
        {
            _stream = new MemoryStream();
        }

        public TMemoryBuffer(byte[] buf)
        {
            _stream = new MemoryStream();
            _stream.Write(buf, 0, buf.Length);
        }

        public override int Read(byte[] buf, int off, int len)
        {
            _stream.Position = _readPos;
            int n = _stream.Read(buf, off, len);
            _readPos += n;
            return n;
        }

        public override void Write(byte[] buf, int off, int len)
        {
            _stream.Seek(0, SeekOrigin.End);
            _stream.Write(buf, off, len);
        }

        public byte[] GetBuffer()
        {
            return _stream.ToArray();
        }
    }
}
