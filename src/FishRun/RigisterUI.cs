/*
 * View for phone registration with two panels, the number page and the code page, which
 * TelOrOkShow toggles. The mediator hooks its input listeners through RigisterInput and shows
 * short messages on two DelayHide tip objects. SetVeriText starts or stops a countdown that Update
 * ticks once per second, showing the seconds left beside an image until it runs out. Every widget
 * field is filled by InitUI, which must run before any other method.
 */
using AssetManager;
using Framework.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace FishRun
{
    public class RigisterUI : UIBase
    {
        public const string RESOURCE_NAME = "RigisterUI";

        // 获得验证码页面
        private GameObject telPartial;
        private GameObject okPartial;
        private GameObject verificationImg;
        private InputField phoneNumberInput;
        private InputField verificationInput;
        private Text verificationText;
        private Text telText;

        /// <summary>
        /// True while the countdown runs; Update does nothing otherwise.
        /// </summary>
        private bool updateTime;

        /// <summary>
        /// Seconds left in the countdown; it drops below zero on the tick that ends it.
        /// </summary>
        private int checkTime;

        /// <summary>
        /// Seconds gathered since the last tick; a tick happens once this reaches 1.
        /// </summary>
        private float duration;

        private Button verificationBtn;

        private DelayHide delayTips;
        private DelayHide delayTips2;

        public override void InitUI()
        {
            base.InitUI();
            phoneNumberInput = GetCom<InputField>("PhoneNumberInput");
            verificationInput = GetCom<InputField>("VerificationInput");
            verificationText = GetCom<Text>("VerificationText");
            verificationImg = GetObj("VerificationImg");
            telText = GetCom<Text>("tel");
            verificationBtn = GetCom<Button>("VerificationBtn");
            delayTips = GetCom<DelayHide>("Tips");
            delayTips2 = GetCom<DelayHide>("Tips2");

            telPartial = GetObj("telPartial");
            okPartial = GetObj("RigisterPartial");
        }

        // 注册输入
        public void RigisterInput(UnityAction<string> phoneInputCall, UnityAction<string> verificationCall)
        {
            phoneNumberInput.onValueChanged.AddListener(phoneInputCall);
            verificationInput.onValueChanged.AddListener(verificationCall);
        }

        // 重置
        public void ResetInput()
        {
            verificationInput.text = string.Empty;
            phoneNumberInput.text = string.Empty;
        }

        // 验证码发送按钮
        public void SetVerifiBtn(bool enable)
        {
            // The UnityEngine.Object bool check skips the call when the button is missing or
            // destroyed.
            if (verificationBtn)
            {
                verificationBtn.interactable = enable;
            }
        }

        // 显示提示
        public void ShowTips(string tips)
        {
            if (delayTips)
            {
                delayTips.Hide = false;
                delayTips.TextContent = tips;
            }
        }

        // 显示提示
        public void ShowTips2(string tips)
        {
            if (delayTips2)
            {
                delayTips2.Hide = false;
                delayTips2.TextContent = tips;
            }
        }

        // 弹出验证界面或者注册界面
        public void TelOrOkShow(bool showTel)
        {
            telPartial.SetActive(showTel);
            okPartial.SetActive(!showTel);
        }

        // 设定验证码状态
        public void SetVeriText(int time, string tel)
        {
            if (telText)
            {
                telText.text = tel;
            }

            if (verificationText)
            {
                updateTime = time >= 0; // 0 也直接重置
                checkTime = time;
                // Starting at 1 makes the very next Update tick: with time 60 the text reads 59S
                // at once, counts down each second to 0S, and clears on the tick after.
                duration = 1;
                ResetVerifiText();
                // ResetVerifiText just hid the image, so this shows it again only when a countdown
                // is running.
                verificationImg.SetActive(updateTime);
            }
        }

        void Update()
        {
            if (updateTime)
            {
                duration += Time.deltaTime;
                if (duration >= 1)
                {
                    checkTime -= 1;
                    if (checkTime < 0)
                    {
                        updateTime = false;
                        ResetVerifiText();
                        return;
                    }

                    verificationText.text = $"{checkTime}S";
                    duration = 0;
                }
            }
        }

        void ResetVerifiText()
        {
            verificationText.text = string.Empty;
            verificationImg.SetActive(false);
        }
    }

}
