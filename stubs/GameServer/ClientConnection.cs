// The stand-in game server: one client's TCP link, read with the game's own GamePack_Thrift codec.
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Threading;
using Framework;
using Framework.Message;
using Framework.Network;
using Thrift.Protocol;

namespace GameServer
{
    /// <summary>
    /// A reader thread decodes frames and hands each request to the world; a writer thread drains
    /// the send queue, so a slow client never blocks the world lock. Messages are encoded when
    /// queued, so their order is the order in which the world produced them.
    /// </summary>
    internal sealed class ClientConnection
    {
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly GamePack_Thrift _pack = new GamePack_Thrift();
        private readonly BlockingCollection<byte[]> _outgoing = new BlockingCollection<byte[]>();
        private readonly World _world;
        private readonly Action<ClientConnection> _onClosed;
        private int _closed;

        public ClientConnection(int id, TcpClient client, World world, Action<ClientConnection> onClosed)
        {
            Id = id;
            _client = client;
            _client.NoDelay = true;
            _stream = client.GetStream();
            _world = world;
            _onClosed = onClosed;
        }

        public int Id { get; }

        /// <summary>The user logged in on this link, or null. Only the world changes it, under its lock.</summary>
        public User User { get; set; }

        public void Start()
        {
            var reader = new Thread(ReadLoop) { IsBackground = true, Name = "GameServer.Read" + Id };
            var writer = new Thread(WriteLoop) { IsBackground = true, Name = "GameServer.Write" + Id };
            reader.Start();
            writer.Start();
        }

        /// <summary>Encodes a message under its registered id and queues it. Call with the world lock held.</summary>
        public void Send(TBase msg, bool log = true)
        {
            if (_closed != 0)
            {
                return;
            }
            int id = ThriftMessageHelper.GetMessageId(msg);
            if (id < 0)
            {
                Log.Line("no message id for " + msg.GetType().Name + ", not sent");
                return;
            }
            byte[] data = _pack.Encode(new MessageElement(id, msg));
            if (log)
            {
                Log.Line("-> " + msg.GetType().Name + " to " + Id);
            }
            try
            {
                _outgoing.Add(data);
            }
            catch (InvalidOperationException)
            {
                // Closed meanwhile.
            }
        }

        public void Close()
        {
            if (Interlocked.Exchange(ref _closed, 1) != 0)
            {
                return;
            }
            _outgoing.CompleteAdding();
            try
            {
                _client.Close();
            }
            catch (Exception)
            {
                // Already gone.
            }
            _onClosed(this);
        }

        private void ReadLoop()
        {
            var buffer = new byte[4096];
            try
            {
                while (true)
                {
                    int n = _stream.Read(buffer, 0, buffer.Length);
                    if (n <= 0)
                    {
                        break;
                    }
                    _pack.AddToBuffer(buffer, n);
                    IMessage msg;
                    while ((msg = _pack.Decode()) != null)
                    {
                        var body = msg.GetMessageBody() as TBase;
                        if (body != null)
                        {
                            _world.Handle(this, body);
                        }
                    }
                }
            }
            catch (Exception e) when (e is System.IO.IOException || e is SocketException || e is ObjectDisposedException)
            {
                // The client went away.
            }
            catch (Exception e)
            {
                Log.Line("connection " + Id + " broken: " + e.Message);
            }
            Close();
        }

        private void WriteLoop()
        {
            try
            {
                foreach (byte[] data in _outgoing.GetConsumingEnumerable())
                {
                    _stream.Write(data, 0, data.Length);
                }
            }
            catch (Exception)
            {
                Close();
            }
        }
    }

    internal static class Log
    {
        private static readonly object s_lock = new object();

        public static void Line(string text)
        {
            lock (s_lock)
            {
                Console.Out.WriteLine("[server] " + text);
                Console.Out.Flush();
            }
        }
    }
}
