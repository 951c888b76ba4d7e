/*
 * View for the rename dialog, caching the input field and the tips component. InitUI must run
 * before the other methods, which use those cached references.
 */
using UnityEngine;
using UnityEngine.UI;
namespace FishRun
{
    public class ChangeNameUI : UIBase
    {
        public const string RESOURCE_NAME = "ChangeNameUI";

        private InputField m_InputField;

        private DelayHide m_DelayHide;

        public override void InitUI()
        {
            base.InitUI();
            m_InputField = GetCom<InputField>("InputField");
            m_DelayHide = GetCom<DelayHide>("Tips");
        }

        /// <summary>
        /// 设置玩家名字
        /// </summary>
        public void SetPlayerName(string name)
        {
            m_InputField.text = name;
        }

        /// <summary>
        /// 获取输入框中的名字
        /// </summary>
        /// <returns></returns>
        public string GetInputNameStr()
        {
            return m_InputField.text;
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        public void ShowTips(string text)
        {
            // When no DelayHide component was found, the tip is silently not shown.
            if (m_DelayHide)
            {
                // Clearing Hide before setting the text makes the tip appear again even after an
                // earlier tip was hidden.
                m_DelayHide.Hide = false;
                m_DelayHide.TextContent = text;
            }

        }

    }

}
