/*
 * Drives the battle loop in fixed steps once LockStepStart sets the status to Exec. Server frames
 * arrive through ReciveFrame and are stored in FrameManager by index. At the start of each
 * four-step turn, one server frame is simulated, but only when FrameManager can advance; the other
 * three steps run only GameController's update. After every step, the local input queue is flushed
 * to the server through BattleInput.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AutoGen;
using FishRun;

namespace LockStep
{

    public class LockStepManager : SingletonMono<LockStepManager>
    {
        public enum FrameStatus
        {
            Wait,
            Exec,
            Skip,
        }

        FrameStatus _frameStatus;
        Queue<FrameData> _logicFrameQ = new Queue<FrameData>();


        /// <summary>
        /// 游戏进行到第几帧
        /// </summary>
        int _clientFrameIndex;
        /// <summary>
        /// 服务器推送的帧到第几帧（跟.clientFrameCount之间的差 为延迟 正常情况下 ：差一帧体验最好 这样表现最流畅 但不一定
        /// </summary>
        int _logicFrameIndex;

        /// <summary>
        /// 执行1帧客户端逻辑帧消耗多少个浮点型固定逻辑帧
        /// </summary>
        int _frameCount = 0;
        const int GameFramesPerTurn = 4;



        public int FrameCount { get { return _clientFrameIndex; } }
        public int LogicFrameIndex { get { return _logicFrameIndex; } }


        /// <summary>
        /// Counts seconds from client steps, so 500 steps at 0.02 give 10.
        /// </summary>
        public float BattleTime
        {
            get
            {
                return FrameCount * LockStepConst.fixedTime;
            }
        }


        public void ReciveFrame(List<FrameData> frameList)
        {
            if (frameList != null)
            {
                for (int i = 0; i < frameList.Count; i++)
                {
                    var frameData = frameList[i];
                    FrameManager.AddFrame(frameData.FrameIndex,frameData);
                }
            }
        }

        public FrameStatus FrameStatusProperty
        {
            set { this._frameStatus = value; }
            get { return _frameStatus; }
        }
        void FixedUpdate()
        {
            if (_frameStatus != FrameStatus.Exec) { return; }
            GameFrameTurn();
            SendInputToServer();
        }

        /// <summary>
        /// Clear leaves the status at Wait, so Exec has to be set after it.
        /// </summary>
        public void LockStepStart()
        {
            Clear();
            _frameStatus = FrameStatus.Exec;
        }
        public void Clear()
        {
            _clientFrameIndex = 0;
            _logicFrameIndex = 0;
            _logicFrameQ.Clear();
            _frameStatus = FrameStatus.Wait;
            _frameCount = 0;
            // 帧率复原
            RecoverFramerate();
            FrameManager.Initialize();
        }

        void SendInputToServer()
        {
            Singleton<BattleInput>.Instance.CollectionInput();
        }


        void ExecLogicFrame()
        {
            TweakFramerate();

            if (_logicFrameQ.Count > 0)
            {
                FrameData frame = _logicFrameQ.Dequeue();
                LogicUpdate(frame);
            }
        }

        /// <summary>
        /// Speeds up game time with the backlog of queued frames: 8 queued frames give 8 / 4 / 4 =
        /// 0.5 and a time scale of 1.5, while an empty queue gives 1.
        /// </summary>
        void TweakFramerate()
        {
            float a = _logicFrameQ.Count;
            a = a / GameFramesPerTurn;
            a = a / 4;
            Time.timeScale = 1f + a;
        }

        void RecoverFramerate()
        {
            Time.timeScale = 1f;
        }

        /// <summary>
        /// Frame commands are applied before GameController updates, so they take effect within the
        /// same client step.
        /// </summary>
        void LogicUpdate(FrameData frame)
        {
            if (_frameStatus != FrameStatus.Exec) { return; }

            Singleton<BattleInput>.Instance.ExecuteFrame(frame);

            SingletonMono<GameController>.Instance.LogicUpdate(_clientFrameIndex);

            this._clientFrameIndex++;


        }

        /// <summary>
        /// 完成流程：3帧浮点+1帧定点；
        /// </summary>
        void GameFrameTurn()
        {
            if (_frameCount == 0)//轮次开始结合1帧逻辑做补偿
            {
                // When no next frame is ready, nothing advances and _frameCount stays 0, so the
                // next FixedUpdate tries again; the game waits instead of running ahead.
                if (LockStepTurn())
                {
                    FrameManager.Simulate(this._logicFrameIndex++);


                    Simulate();

                    _frameCount++;

                    this._clientFrameIndex++;
                }
            }
            else
            {
                // Steps 1 to 3 of a turn run without server input, and the third one wraps
                // _frameCount to 0. With frames always ready, client index 0 to 4 spans one turn
                // while the logic index moves from 0 to 1.
                Simulate();
                _frameCount++;
                if (_frameCount == LockStepManager.GameFramesPerTurn)
                {
                    _frameCount = 0;
                }
                this._clientFrameIndex++;
            }
        }

        /// <summary>
        /// 执行浮点逻辑
        /// </summary>
        void Simulate()
        {
            SingletonMono<GameController>.Instance.LogicUpdate(_clientFrameIndex);
        }

        bool LockStepTurn()
        {
            bool b = FrameManager.CanAdvanceFrame;

            return b;
        }
    }
}
