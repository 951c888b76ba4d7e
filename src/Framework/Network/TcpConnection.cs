/*
 * TCP form of NetConnection that reads and writes framed messages through a pack codec. Connect
 * resolves the host and starts an asynchronous connect. The connect callback opens the stream,
 * marks the link Connected and starts a read loop that decodes every complete message into the
 * MessageQueue. Any thread can queue outgoing messages under a lock, and the worker thread's
 * Update writes them only while Connected. Any error or timeout ends in DisConnect.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Framework;
using Framework.Message;
using Framework.Queue;

namespace Framework.Network
{
    public class TcpConnection : NetConnection
    {
        private TcpClient _client;
        private NetworkStream _stream;

        private const int DEFAULT_RECEIVE_SIZE = 1024 * 8;
        private const int DEFAULT_SEND_SIZE = 1024 * 8;
        private byte[] _receiveBuf = new byte[4096];

        private IGamePack _gamePack;

        private object _sendLock = new object();
        private LinkedList<IMessage> _sendList;

        public TcpConnection(string ip, int port) : base(ip, port)
        {
            _gamePack = new GamePack_Thrift();
        }

        public override void Connect()
        {
            _client = new TcpClient();

            _client.ReceiveBufferSize = DEFAULT_RECEIVE_SIZE;
            _client.SendBufferSize = DEFAULT_SEND_SIZE;
            _client.NoDelay = true;

            IPAddress address;

            // A literal address is used as is; otherwise a DNS lookup takes its first result.
            if (!IPAddress.TryParse(_ip, out address))
            {
                address = Dns.GetHostAddresses(_ip)[0];
            }

            // Each Connect starts with an empty send queue.
            _sendList = new LinkedList<IMessage>();
            try
            {
                // Entering Connecting starts the worker thread's timeout clock. It comes before
                // BeginConnect, whose callback may set Connected at once.
                SetState(ConnectionState.Connecting);
                _client.BeginConnect(address, _port, ConnectHandler, _client);
            }
            catch (System.Exception e)
            {
                Error(e.Message);
            }
        }

        private void ConnectHandler(IAsyncResult ar)
        {
            // The client was passed as the state object to BeginConnect.
            TcpClient client = ar.AsyncState as TcpClient;
            if (client == null) return;
            try
            {
                client.EndConnect(ar);
            }
            catch (System.Exception e)
            {
                // A refused or failed connect is an error like the others: it closes the link.
                Error(e.Message);
                return;
            }

            if (client.Connected)
            {
                try
                {
                    // The stream is taken before the state becomes Connected: Update writes as soon
                    // as it is Connected.
                    _stream = client.GetStream();
                    if (_stream != null)
                    {
                        SetState(ConnectionState.Connected);
                        _stream.BeginRead(_receiveBuf, 0, _receiveBuf.Length, new AsyncCallback(ReciveHandler), _stream);
                    }
                    else
                    {
                        Error();
                    }
                }
                catch (System.Exception e)
                {
                    Error(e.Message);
                }
            }
        }

        private void ReciveHandler(IAsyncResult ar)
        {
            NetworkStream stream = ar.AsyncState as NetworkStream;
            if (stream == null || !stream.CanRead)
            {
                Error();
                return;
            }
            try
            {
                int len = stream.EndRead(ar);
                // A read of 0 bytes means the remote side closed the link.
                if (len <= 0)
                {
                    Error();
                    return;
                }
                // The bytes are handed to the codec before the next BeginRead, which reuses and
                // overwrites _receiveBuf.
                _gamePack.AddToBuffer(_receiveBuf, len);


                IMessage element = null;
                // Decodes until the codec returns null, so several messages arriving in one read
                // all get queued.
                while (true)
                {
                    element = _gamePack.Decode();
                    if (element != null)
                    {
                        MessageQueue.Instance.Enqueue(element);
                    }
                    else
                    {
                        break;
                    }
                }

                // The read is re-armed only after a successful pass, so no further reads are
                // started after any error.
                stream.BeginRead(_receiveBuf, 0, _receiveBuf.Length, new AsyncCallback(ReciveHandler), stream);
            }
            catch (System.Exception e)
            {
                Error(e.Message);
            }
        }

        public override void DisConnect()
        {
            // The _running check makes repeat calls do nothing. This matters because closing the
            // client makes the pending read end in an error, whose Error call lands here again.
            // Clearing _running also ends the worker loop.
            if (_running)
            {
                _running = false;
                _client.Close();
                SetState(ConnectionState.DisConnected);
            }
        }

        public void SendMsgToServer(IMessage msgValue)
        {
            lock (_sendLock)
            {
                // Callable from any thread. The message waits until the worker thread's next
                // Update while Connected.
                _sendList.AddLast(msgValue);
            }
        }

        protected override void Update()
        {
            if (_state == ConnectionState.Connected)
            {
                lock (_sendLock)
                {
                    // Each message is removed only after OnSend returns, and the lock keeps
                    // senders out until the whole queue is written.
                    while (_sendList.Count > 0)
                    {
                        IMessage element = _sendList.First.Value;
                        byte[] sendData = _gamePack.Encode(element);
                        OnSend(sendData);
                        _sendList.RemoveFirst();
                    }
                }
            }
        }

        private void OnSend(byte[] data)
        {
            // Blocking write, made on the worker thread while the send lock is held. A link that
            // was closed meanwhile is an error like the others, not the end of the worker thread.
            try
            {
                _stream.Write(data, 0, data.Length);
            }
            catch (System.Exception e)
            {
                Error(e.Message);
            }
        }

        protected override void HandleTimeout()
        {
            // Closing the client also ends the pending connect attempt, and the resulting callback
            // error then finds DisConnect already done.
            DisConnect();
        }
    }
}
