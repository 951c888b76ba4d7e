/*
 * Drives the rename dialog. The constructor prepares the ChangeNameUI view, binds four controls
 * and fills the input with the current UserProxy name. Confirm runs a fixed chain of checks in
 * order: non-empty, changed, at most 12 UTF-8 bytes, no shielded word, and allowed characters
 * only. It stops at the first failure with a tip. Only a name that passes every check is sent as
 * CSRename, and the dialog then closes. The other controls close the dialog or put a random name
 * into the input.
 */
using AutoGen;
using Framework.Network;
using Framework.UI;
using Framework.Utils;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.EventSystems;
using Config;
using System.Text.RegularExpressions;

namespace FishRun
{
    public class ChangeNameMediator : Mediator
    {
        public new const string NAME = "ChangeNameMediator";

        private ChangeNameUI _ui;

        public ChangeNameMediator(UIBase v) : base(NAME, v)
        {
            // InitUI must run before BindButtons and InitUIData, because both rely on the view's
            // cached components.
            this._ui = v as ChangeNameUI;
            this._ui.InitUI();
            // Each name here pairs with a private handler below named "OnClick" plus that name, so
            // renaming one side means renaming the other.
            this._ui.BindButtons(this, new string[] {
                "CloseBtn",
                "ConfirmBtn",
                "RandomNameBtn",
                "MaskImage"

            }, "OnClick");
            this.InitUIData();
        }

        /// <summary>
        /// 初始化界面数据
        /// </summary>
        private void InitUIData()
        {
            UserProxy userProxy = AppFacade.RetrieveProxy<UserProxy>();
            _ui.SetPlayerName(userProxy.UserName);
        }

        private void OnClickCloseBtn(PointerEventData ped)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn, false, true, 1);
            UIManager.Close<ChangeNameUI>();
        }

        private void OnClickConfirmBtn(PointerEventData q)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn, false, true, 1);
            string name = _ui.GetInputNameStr();

            if (string.IsNullOrEmpty(name))
            {
                _ui.ShowTips("名字不能为空");
                return;
            }

            // Comparing against the stored name before the length and character checks means an
            // unchanged name gets the "no change" tip rather than a validation tip.
            if (name.Equals(AppFacade.RetrieveProxy<UserProxy>().UserName))
            {
                _ui.ShowTips("没有发生更改");
                return;

            }

            // The limit counts UTF-8 bytes, not characters: "ab" plus two CJK characters is 2 + 3
            // + 3 = 8 bytes, so at most four CJK characters or twelve ASCII ones fit.
            int nameLength = System.Text.Encoding.UTF8.GetBytes(name).Length;

            if (nameLength > 12)
            {
                _ui.ShowTips("名字过长，请重新命名");
                return;
            }

            if (ConfigManager.Instance.IsShiledWord(name))
            {
                _ui.ShowTips("名字中不能有敏感词汇");
                return;
            }
            // The pattern allows one or more characters from the CJK range 一 to 龥, ASCII letters,
            // digits or underscore.
            Regex reg = new Regex("^[一-龥A-Za-z0-9_]+$");
            Match ma = reg.Match(name);
            if (!ma.Success)
            {
                _ui.ShowTips("名字只能由中文、英文、数字或者下划线组成");
                return;
            }

            CSRename csrename = new CSRename();
            csrename.Name = name;
            // The dialog closes right after sending, without waiting for any server reply.
            NetworkManager.Instance.SendMsgToServer(csrename);

            UIManager.Close<ChangeNameUI>();
        }

        private void OnClickRandomNameBtn(PointerEventData q)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn, false, true, 1);
            string name = StringUtil.GetRandomName();
            this._ui.SetPlayerName(name);
        }

        private void OnClickMaskImage(PointerEventData q)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn, false, true, 1);
            UIManager.Close<ChangeNameUI>();
        }
    }
}
