// Stand-in for the Thrift 0.9.3 C# runtime: transports (base, in-memory buffer, stream pair).
using System;
using System.IO;

namespace Thrift.Transport
{
    public class TTransportException : TException
    {
        public enum ExceptionType
        {
            Unknown,
            NotOpen,
            AlreadyOpen,
            TimedOut,
            EndOfFile,
            Interrupted
        }

        protected ExceptionType type;

        public TTransportException(ExceptionType type, string message = null) : base(message)
        {
            this.type = type;
        }

        public ExceptionType Type
        {
            get { return type; }
        }
    }

    public abstract class TTransport : IDisposable
    {
        public abstract bool IsOpen { get; }
        public abstract void Open();
        public abstract void Close();
        public abstract int Read(byte[] buf, int off, int len);
        public abstract void Write(byte[] buf, int off, int len);

        public virtual void Write(byte[] buf)
        {
            Write(buf, 0, buf.Length);
        }

        public virtual void Flush()
        {
        }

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

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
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

        public override bool IsOpen
        {
            get { return true; }
        }

        public override void Open()
        {
        }

        public override void Close()
        {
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

    public class TStreamTransport : TTransport
    {
        protected Stream inputStream;
        protected Stream outputStream;

        protected TStreamTransport()
        {
        }

        public TStreamTransport(Stream inputStream, Stream outputStream)
        {
            this.inputStream = inputStream;
            this.outputStream = outputStream;
        }

        public Stream InputStream
        {
            get { return inputStream; }
        }

        public Stream OutputStream
        {
            get { return outputStream; }
        }

        public override bool IsOpen
        {
            get { return inputStream != null || outputStream != null; }
        }

        public override void Open()
        {
        }

        public override void Close()
        {
            inputStream?.Close();
            inputStream = null;
            outputStream?.Close();
            outputStream = null;
        }

        public override int Read(byte[] buf, int off, int len)
        {
            if (inputStream == null)
            {
                throw new TTransportException(TTransportException.ExceptionType.NotOpen, "Cannot read from null inputstream");
            }
            return inputStream.Read(buf, off, len);
        }

        public override void Write(byte[] buf, int off, int len)
        {
            if (outputStream == null)
            {
                throw new TTransportException(TTransportException.ExceptionType.NotOpen, "Cannot write to null outputstream");
            }
            outputStream.Write(buf, off, len);
        }

        public override void Flush()
        {
            if (outputStream == null)
            {
                throw new TTransportException(TTransportException.ExceptionType.NotOpen, "Cannot flush null outputstream");
            }
            outputStream.Flush();
        }
    }
}
