// The stand-in game server: the TCP listener on 127.0.0.1 and its entry points (in-process and command line).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FishRun;
using Framework.Network;

namespace GameServer
{
    /// <summary>
    /// Listens on the loopback address only. Each accepted client gets its own ClientConnection;
    /// all game state lives in one World.
    /// </summary>
    public sealed class StandInServer
    {
        private readonly object _lock = new object();
        private readonly List<ClientConnection> _connections = new List<ClientConnection>();
        private readonly World _world = new World();
        private TcpListener _listener;
        private Thread _acceptThread;
        private int _nextConnectionId;

        public StandInServer(int port = GameConsts.port)
        {
            Port = port;
        }

        public int Port { get; }

        /// <summary>Starts listening; false if the port is taken (or already started).</summary>
        public bool Start()
        {
            lock (_lock)
            {
                if (_listener != null)
                {
                    return false;
                }
                ThriftMessageHelper.RegisterMessage();
                var listener = new TcpListener(IPAddress.Loopback, Port);
                try
                {
                    listener.Start();
                }
                catch (SocketException e)
                {
                    Log.Line("cannot listen on 127.0.0.1:" + Port + ": " + e.SocketErrorCode);
                    return false;
                }
                _listener = listener;
                _acceptThread = new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "GameServer.Accept" };
                _acceptThread.Start();
                Log.Line("listening on 127.0.0.1:" + Port);
                return true;
            }
        }

        /// <summary>Stops listening, closes every client link and stops the battles' frame timers.</summary>
        public void Stop()
        {
            List<ClientConnection> open;
            lock (_lock)
            {
                if (_listener == null)
                {
                    return;
                }
                _listener.Stop();
                _listener = null;
                open = new List<ClientConnection>(_connections);
            }
            foreach (ClientConnection connection in open)
            {
                connection.Close();
            }
            _world.StopAllBattles();
            Log.Line("stopped");
        }

        private void AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                ClientConnection connection;
                lock (_lock)
                {
                    connection = new ClientConnection(++_nextConnectionId, client, _world, OnClosed);
                    _connections.Add(connection);
                }
                Log.Line("connect " + connection.Id + " from " + client.Client.RemoteEndPoint);
                connection.Start();
            }
        }

        private void OnClosed(ClientConnection connection)
        {
            lock (_lock)
            {
                _connections.Remove(connection);
            }
            _world.Disconnected(connection);
            Log.Line("disconnect " + connection.Id);
        }
    }

    public static class Program
    {
        /// <summary>dotnet run --project stubs/GameServer [--port N]; runs until Ctrl+C.</summary>
        public static int Main(string[] args)
        {
            int port = GameConsts.port;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out int p) && p > 0 && p < 65536)
                {
                    port = p;
                    i++;
                }
                else
                {
                    Console.Error.WriteLine("usage: GameServer [--port N]");
                    return 2;
                }
            }

            var server = new StandInServer(port);
            if (!server.Start())
            {
                return 1;
            }
            var quit = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                quit.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => quit.Set();
            quit.Wait();
            server.Stop();
            return 0;
        }
    }
}
