/*
 * Drives phone-number registration in two steps. The typed number is format-checked on every
 * change, and NextStepBtn asks the server for a verification code. On success the view switches to
 * the code page with a 60-second countdown, and RigisterBtn then sends the number, the
 * four-character code and the device id. Server replies arrive as notifications: registration
 * success enters the game and failures show tips. phoneNumber and verification are set only by the
 * input listeners and cleared by Reset, which runs on construction, on BackStepBtn and on removal.
 */
using FishRun;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;
using AutoGen;
using Assets.Scripts.Framework.Utils;

namespace FishRun
{
    public class RigisterMediator : Mediator
    {
        public new const string NAME = "RigisterMediator";

        // 当前手机号
        private string phoneNumber;
        private string verification;

        private RigisterUI _ui;

        public RigisterMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _ui = viewComponent as RigisterUI;
            _ui.InitUI();
            // Each listed button name is routed to the method named OnClick plus that name, such
            // as OnClickNextStepBtn below.
            _ui.BindButtons(this, "OnClick", "RigisterBtn", "BackBtn", "BackStepBtn", "NextStepBtn");
            _ui.RigisterInput(PhoneNumberInputCall, VerificationInputCall);
            // Reset uses the view's widgets found by InitUI, so it must stay after that call.
            Reset();
        }

        public override System.Collections.Generic.IList<string> ListNotificationInterests()
        {
            return new System.Collections.Generic.List<string>() {
                Verification.GetSuccess,
                Verification.GetFailed,
                Phone.RigisterSuccess,
                Phone.RigisterFailed
            };
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == Verification.GetSuccess)
            {
                // 验证码获取成功
                _ui.TelOrOkShow(false);
                // Starts the 60-second resend countdown and shows the number the code was sent to.
                _ui.SetVeriText(60, phoneNumber);
            }
            else if (notification.Name == Verification.GetFailed)
            {
                _ui.ShowTips("获取验证码失败！");
            }
            else if (notification.Name == Phone.RigisterSuccess)
            {
                // 注册成功
                SendNotification(Game.EnterGame);
            }
            else if (notification.Name == Phone.RigisterFailed)
            {
                _ui.ShowTips2("手机号注册失败！");
            }
        }

        void OnClickNextStepBtn(PointerEventData data)
        {
            AudioManager.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            // phoneNumber is empty whenever the last input failed the format check, so no request
            // goes out for a malformed or partly typed number.
            if (string.IsNullOrEmpty(phoneNumber))
            {
                _ui.ShowTips("请输入手机号或者手机号格式不对");
            }
            else
            {
                var msg = new CSVerificationCode { PhoneNumber = phoneNumber};
                Framework.Network.NetworkManager.Instance.SendMsgToServer(msg);
            }
        }

        void OnClickRigisterBtn(PointerEventData data)
        {
            AudioManager.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            // Only a code of exactly four characters passes; for example "123" or "12345" shows
            // the prompt and nothing is sent.
            if (string.IsNullOrEmpty(verification) || verification.Length != 4)
            {
                _ui.ShowTips2("请输入验证码");
                return;
            }

            var msg = new CSPhoneRigister() { PhoneNumber = phoneNumber, Verification = verification, DeviceId = DeviceUtil.DeviceId };
            Framework.Network.NetworkManager.Instance.SendMsgToServer(msg);
        }

        void OnClickBackBtn(PointerEventData data)
        {
            AudioManager.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            UIManager.Close<RigisterUI>();
            UIManager.Show<SelectLoginUI, SelectLoginMediator>(UILayer.BASE_LAYER, true);
        }

        void OnClickBackStepBtn(PointerEventData data)
        {
            AudioManager.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            Reset();
            _ui.TelOrOkShow(true);
            
        }

        void PhoneNumberInputCall(string s)
        {
            // Accepts exactly 11 digits where the first is 1 and the second is 3 to 9, e.g.
            // 13812345678; any other text, including a number still being typed, clears
            // phoneNumber.
            Regex regex = new Regex(@"^[1][3-9]\d{9}$");
            if (regex.IsMatch(s))
            {
                if (s != phoneNumber)
                {
                    phoneNumber = s;
                }
            }
            else
            {
                phoneNumber = string.Empty;
            }
        }

        void VerificationInputCall(string s)
        {
            verification = s;
        }

        public override void OnRemove()
        {
            base.OnRemove();
            Reset();
        }

        /// <summary>
        /// Clearing the inputs can fire the value-changed listeners, so both fields are nulled
        /// after it; the view then returns to the number page, a negative time stops the countdown,
        /// and the verification button is disabled.
        /// </summary>
        void Reset()
        {
            _ui.ResetInput();
            phoneNumber = null;
            verification = null;
            _ui.TelOrOkShow(true);
            _ui.SetVeriText(-1, string.Empty);
            _ui.SetVerifiBtn(false);
        }
    }
}
