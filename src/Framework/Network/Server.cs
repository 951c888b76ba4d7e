/*
 * Answers client requests in process instead of over the network, posting its replies, with
 * message IDs, onto the same MessageQueue that TcpConnection fills with decoded incoming messages.
 * Handlers are picked by the exact runtime type of the request. Main calls its Update, which runs
 * a fixed-step frame clock and sends one SCFrame per step, merging the CSFrame inputs gathered
 * since the last step. Destroy stops those updates.
 */
using System;
using AutoGen;
using Framework;
using Framework.Message;
using Framework.Network;
using Framework.Queue;
using System.Collections.Generic;
using FishRun;
using Thrift.Protocol;
using UnityEngine;

namespace Framework.Network
{
    public class Server : IUpdate
    {
        private Dictionary<Type, Action<TBase>> _messageDic = new Dictionary<Type, Action<TBase>>();

        public Server()
        {
            _messageDic.Add(typeof(CSStartBattle), OnReciveCSStartBattle);
            _messageDic.Add(typeof(CSResourceLoaded), OnReciveCSResourceLoaded);
            _messageDic.Add(typeof(CSFrame), OnReciveCSFrame);
            _messageDic.Add(typeof(CSDataSync), OnReciveCSDataSync);
            _messageDic.Add(typeof(CSBattleStatistic), OnReciveCSBattleStatistic);
            _messageDic.Add(typeof(CSEndBattle), OnReciveCSEndBattle);

            // From here Main calls Update, and the frame clock starts from the current real time.
            Main.AddProcess(this);

            _isStart = true;
            Pause = false;

            _lastTime = UnityEngine.Time.realtimeSinceStartup;
        }

        public bool Pause { get; set; }

        public void Destroy()
        {
            Main.RemoveProcess(this);
        }

        private void OnReciveCSStartBattle(TBase msg)
        {
            RoomProxy roomProxy = AppFacade.RetrieveProxy<RoomProxy>();
            roomProxy.SetRoomData(DataFactory.CreateRoom("萌小鱼"));

            if (GameConsts.IsLocal)
            {
                Main.ChangeScene<BattleScene>();
            }
            else
            {
                Main.ChangeScene<NewBieScene>();
            }
        }

        private void OnReciveCSResourceLoaded(TBase msg)
        {
            Debug.LogError("  === > Server::OnReciveCSResourceLoaded  ");
            SCResourceLoaded msgValue = new SCResourceLoaded();
            SendMsgToClient(msgValue);

            _isStart = true;
            _lastTime = UnityEngine.Time.realtimeSinceStartup;
        }

        private void OnReciveCSFrame(TBase msg)
        {
            CSFrame csFrame = msg as CSFrame;
            AddFrame(csFrame.IntpuFrame);

        }

        private void OnReciveCSEndBattle(TBase msg)
        {
            CSEndBattle csBattleStatistic = msg as CSEndBattle;
            SCEndBattle msgValue = new SCEndBattle();
            msgValue.ScoreData = csBattleStatistic.ScoreData;

            SendMsgToClient(msgValue);
        }

        private void OnReciveCSDataSync(TBase msg)
        {

        }

        private void OnReciveCSBattleStatistic(TBase msg)
        {

        }

        /// <summary>
        /// Returns true when a handler is registered for the message's exact type, which tells
        /// NetworkManager not to send it over the network. A subclass of a registered type is not
        /// matched.
        /// </summary>
        public bool ProcessMsg(TBase msgValue)
        {
            Action<TBase> handler = null;

            _messageDic.TryGetValue(msgValue.GetType(), out handler);
            if (handler != null)
            {
                handler(msgValue);
                return true;
            }

            return false;
        }

        private bool _isStart = false;

        #region Frame


        float _gameTime = 0f;
        float _lastTime = 0;
        int _frameIndex = 0;

        /// <summary>
        /// Length of one frame step, in seconds of real time.
        /// </summary>
        float _frameTime = 0.08f;

        List<FrameData> _frameList = new List<FrameData>();

        public void Update()
        {
            if (_isStart == false)
                return;

            // While paused, _lastTime keeps moving with real time, so the paused span never enters
            // _gameTime and no frames are sent for it.
            if (Pause)
            {
                _lastTime = UnityEngine.Time.realtimeSinceStartup;
                return;
            }

            float delta = UnityEngine.Time.realtimeSinceStartup - _lastTime;
            _lastTime = UnityEngine.Time.realtimeSinceStartup;
            _gameTime += delta;

            // Sends frames until the clock has caught up. Example: at _gameTime 0.25 with
            // _frameIndex 0, frames 0, 1, 2 and 3 are sent (0.25 > 0, 0.08, 0.16, 0.24). The loop
            // stops at index 4, since 0.25 is not above 0.32.
            while (_gameTime > _frameIndex * _frameTime)
            {
                SendFrame();
            }
        }

        private void AddFrame(FrameData frame)
        {
            _frameList.Add(frame);
        }

        private void SendFrame()
        {
            FrameData frame = new FrameData();

            frame.FrameIndex = _frameIndex++;

            // All buffered inputs are merged in arrival order into this one frame; for example,
            // two inputs with 2 and 1 commands give a frame with 3. With no commands, CommandList
            // stays null. The buffer is then emptied, so each input is sent once.
            if (_frameList.Count > 0)
            {
                foreach (var item in _frameList)
                {
                    if (item.CommandList != null && item.CommandList.Count > 0)
                    {
                        foreach (var frameItem in item.CommandList)
                        {
                            if (frame.CommandList == null)
                            {
                                frame.CommandList = new List<byte[]>();
                            }
                            frame.CommandList.Add(frameItem);
                        }
                    }
                }

                _frameList.Clear();
            }

            SCFrame msgValue = new SCFrame();
            msgValue.FrameData = new List<FrameData>();
            msgValue.FrameData.Add(frame);

            SendMsgToClient(msgValue);
        }

        #endregion

        private void SendMsgToClient(TBase msgValue)
        {

            int messageId = ThriftMessageHelper.GetMessageId(msgValue);
            MessageElement element = new MessageElement(messageId, msgValue);
            MessageQueue.Instance.Enqueue(element);
        }
    }
}
