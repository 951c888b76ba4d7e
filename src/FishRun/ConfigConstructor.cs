/*
 * A startup step that starts config manager initialization, keeps the completion callback and
 * invokes it once initialization reports done. The progress callback is never used.
 */
using Framework;
using System;
using UnityEngine;

namespace FishRun
{
    public class ConfigConstructor : IBlockItem
    {
        Action m_completeCallback;
        public void Run(Action complete, Action<float> progress)
        {
            m_completeCallback = complete;
            ConfigManager.Instance.Initialize(OnInitDone);
        }

        void OnInitDone()
        {
            if (m_completeCallback != null)
            {
                m_completeCallback();
            }
        }
    }
}
