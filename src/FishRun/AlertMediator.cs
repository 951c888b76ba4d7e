/*
 * Drives the alert dialog's two buttons. The constructor looks up the view's widgets through
 * InitUI and binds "BtnConfirm" and "BtnCancel" to the two OnClick handlers below. Confirm plays
 * the click sound, runs okAction and then resultAction(true), and closes the AlertUI. Cancel runs
 * only resultAction(false) before closing. AlertUI's show methods null out one callback for each
 * mode, so which callbacks actually fire depends on which show method filled the view.
 */
using Framework;
using Framework.Network;
using AutoGen;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.EventSystems;

namespace FishRun
{
    /// <summary>
    /// 显示自定义提示或确认信息框。
    /// </summary>
    public class AlertMediator : Mediator
    {
        public new const string NAME = "AlertMediator";

        AlertUI _view;
        bool _canUpdate = false;

        public AlertMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _view = (AlertUI)viewComponent;
            _view.InitUI();
            // The handler names below are the "OnClick" prefix followed by each button name, so
            // renaming a button or a handler alone breaks the pairing.
            _view.BindButtons(this, new string[] { "BtnConfirm", "BtnCancel" }, "OnClick");
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        public void OnClickBtnConfirm(PointerEventData data)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);

            if (_view.okAction != null)
            {
                _view.okAction();
            }

            if (_view.resultAction != null)
            {
                _view.resultAction(true);
            }

            UIManager.Close<AlertUI>();
        }

        public void OnClickBtnCancel(PointerEventData data)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);

            if (_view.resultAction != null)
            {
                _view.resultAction(false);
            }

            UIManager.Close<AlertUI>();
        }
    }
}
