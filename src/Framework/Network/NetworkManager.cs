/*
 * Single entry point for talking to the game server: it owns one TCP connection and, optionally,
 * an in-process Server that answers some requests locally.
 */
using AutoGen;
using Framework;
using Framework.Message;
using FishRun;
using Thrift.Protocol;
using UnityEngine;

namespace Framework.Network
{
    public class NetworkManager : Singleton<NetworkManager>
    {
        TcpConnection _connection = null;

        private bool _isServer = false;
        private Server _server;

        public void Connect(string ip, int port)
        {
            _connection = new TcpConnection(ip, port);
            _connection.Connect();
        }

        public void Disconnect()
        {
            if (_connection != null)
                _connection.DisConnect();
        }

        public void SendMsgToServer(TBase msgValue)
        {
            int messageId;
            // A message type with no registered request ID is logged and dropped before either
            // route is tried.
            if (!ThriftMessageHelper.Get_REQ_MSG_ID().TryGetValue(msgValue.GetType(), out messageId))
            {
                Debug.LogError("can't encode msg " + msgValue.ToString());
                return;
            }
            // The local server gets the message first. Only types it does not handle go to the TCP
            // connection, where they are queued for the worker thread to write.
            if (_isServer && _server.ProcessMsg(msgValue))
                return;

            if (_connection != null)
                _connection.SendMsgToServer(new MessageElement(messageId, msgValue));
        }

        public void CreateLocalServer()
        {
            _isServer = true;
            _server = new Server();
        }

        public void PauseLocalServer(bool isPause)
        {
            if (_isServer)
            {
                _server.Pause = isPause;
            }
        }

        public void DestroyLocalServer()
        {
            _isServer = false;
            if (_server != null)
            {
                _server.Destroy();
                _server = null;
            }
        }
    }
}
