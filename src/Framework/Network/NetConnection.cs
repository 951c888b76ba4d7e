/*
 * Base for a network link whose polling runs on its own background thread, which the constructor
 * starts. That thread calls Tick about every 10 ms. Tick times out a connect attempt that stays in
 * Connecting longer than Timeout milliseconds, then calls the subclass Update. SetState records
 * each state change and resets the timeout clock on leaving Connecting. It also posts connected
 * and closed events to the message queue, as Log does for text.
 */
using System;
using System.Threading;
using Framework.Message;
using Framework.Queue;

namespace Framework.Network
{
    public abstract class NetConnection
    {
        private const double Timeout = 10000;

        protected string _ip;
        protected int _port;

        protected bool _running;
        protected ConnectionState _state;

        private DateTime _lastTime = DateTime.MinValue;


        public NetConnection(string ip, int port)
        {
            _ip = ip;
            _port = port;
            _state = ConnectionState.NotConnected;

            _running = false;

            // The thread starts before a derived constructor body runs, so Update and
            // HandleTimeout may be called while the subclass is still NotConnected.
            Start();
        }

        public void Start()
        {
            if (!_running)
            {
                _running = true;
                Thread thread = new Thread(Run);
                thread.IsBackground = true;
                thread.Start();
            }
            else
            {
                Log("Thread is already started!");
            }
        }

        private void Run()
        {
            while (_running)
            {
                DateTime start = DateTime.Now;
                Tick();
                DateTime end = DateTime.Now;

                // Spins with Sleep(0) until at least 10 ms have passed since the tick began: a 3
                // ms tick waits about 7 ms more, and a 15 ms tick does not wait.
                while ((end - start).TotalMilliseconds < 10)
                {
                    Thread.Sleep(0);

                    end = DateTime.Now;
                }
            }
        }


        /// <summary>
        /// 子线程逻辑更新
        /// </summary>
        private void Tick()
        {
            switch (_state)
            {
                case ConnectionState.Connecting:

                    // The first tick in Connecting only records the start time, and later ticks
                    // compare against it. With Timeout 10000, a link still connecting after 10 s
                    // calls HandleTimeout, and keeps calling it each tick until the state leaves
                    // Connecting.
                    if (_lastTime != DateTime.MinValue)
                    {
                        double time = (DateTime.Now - _lastTime).TotalMilliseconds;
                        if (time > Timeout)
                        {
                            HandleTimeout();
                        }
                    }
                    else
                    {
                        _lastTime = DateTime.Now;
                    }
                    break;
            }

            Update();
        }


        protected void SetState(ConnectionState state)
        {
            _state = state;
            if (state != ConnectionState.Connecting)
            {
                _lastTime = DateTime.MinValue;
            }
            switch (state)
            {
                case ConnectionState.Connected:
                    MessageQueue.Instance.Enqueue(new MessageElement(ClientMessage.C_SOCKET_CONNECTED, null));
                    break;
                case ConnectionState.DisConnected:
                    MessageQueue.Instance.Enqueue(new MessageElement(ClientMessage.C_SOCKET_CLOSE, null));
                    break;
            }
        }


        protected void Log(string content)
        {
            MessageQueue.Instance.Enqueue(new MessageElement(ClientMessage.C_CUSTOM_MESSAGE, content));
        }

        protected void Error(string error = "connect error")
        {
            Log(error);
            DisConnect();
        }

        public abstract void Connect();

        public abstract void DisConnect();


        /// <summary>
        /// 子线程 逻辑更新
        /// </summary>
        protected abstract void Update();

        /// <summary>
        /// 处理连接超时功能
        /// </summary>
        protected abstract void HandleTimeout();
    }
}
