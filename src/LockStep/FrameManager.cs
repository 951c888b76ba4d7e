// Server frames waiting to be applied, in frame-index order, for LockStepManager.
using System.Collections.Generic;
using AutoGen;

namespace LockStep
{
    /// <summary>
    /// Frames arrive from BattleHandler (SCFrame) and may come early or in bursts; each is applied
    /// once, in index order starting at 0, when LockStepManager's turn reaches it.
    /// </summary>
    public static class FrameManager
    {
        private static readonly Dictionary<int, FrameData> _frames = new Dictionary<int, FrameData>();
        private static int _nextFrameIndex;

        /// <summary>
        /// True when the frame for the next logic index has arrived.
        /// </summary>
        public static bool CanAdvanceFrame
        {
            get { return _frames.ContainsKey(_nextFrameIndex); }
        }

        /// <summary>
        /// Forgets all frames and starts again at index 0 (LockStepManager.Clear).
        /// </summary>
        public static void Initialize()
        {
            _frames.Clear();
            _nextFrameIndex = 0;
        }

        /// <summary>
        /// Stores a received frame. A frame already applied is ignored; a repeated index replaces
        /// the waiting frame.
        /// </summary>
        public static void AddFrame(int frameIndex, FrameData frame)
        {
            if (frameIndex < _nextFrameIndex)
                return;
            _frames[frameIndex] = frame;
        }

        /// <summary>
        /// Hands the frame's commands to BattleInput and drops the frame; the next index to wait for
        /// is the one after it. A missing frame applies nothing.
        /// </summary>
        public static void Simulate(int frameIndex)
        {
            FrameData frame;
            if (_frames.TryGetValue(frameIndex, out frame))
            {
                _frames.Remove(frameIndex);
            }
            if (frameIndex >= _nextFrameIndex)
            {
                _nextFrameIndex = frameIndex + 1;
            }
            if (frame != null)
            {
                Singleton<BattleInput>.Instance.ExecuteFrame(frame);
            }
        }
    }
}
