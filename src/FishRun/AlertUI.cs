/*
 * Provides the alert view and a small helper for opening it. InitUI looks up the buttons and texts
 * by name, and both show methods write into those fields, so InitUI must already have run.
 * ShowWithOneBtn keeps okAction, clears resultAction and hides the cancel button. ShowWithTwoBtn
 * does the reverse and shows the cancel button. AlertBox opens the view on the top layer through
 * UIManager and then fills it in one of the two modes.
 */
using Framework;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
    /// <summary>
    /// 显示自定义提示或确认信息框。
    /// </summary>
    public class AlertUI : UIBase
    {
        public const string RESOURCE_NAME = "AlertUI"; //resource name

        public Action okAction;
        public Action<bool> resultAction;

        //按钮
        GameObject confirmBtn;
        GameObject cancelBtn;

        //文本
        Text titleTxt;
        Text tipTxt;
        Text confirmTxt;
        Text cancelTxt;

        public Text TipTxt { get { return tipTxt; } }

        public void ShowWithOneBtn(string title, string tips, Action action, string confim)
        {
            titleTxt.text = title;
            tipTxt.text = tips;
            okAction = action;
            confirmTxt.text= confim;
            // Clearing this means confirm in one-button mode runs only okAction, even if an
            // earlier two-button call had set a result callback on this instance.
            resultAction = null;
            cancelBtn.SetActive(false);
        }

        public void ShowWithTwoBtn(string title, string tips, Action<bool> action, string confim, string cancel)
        {
            titleTxt.text = title;
            tipTxt.text = tips;
            // Clearing okAction leaves resultAction as the only callback, so confirm reports true
            // and cancel reports false.
            okAction = null;
            confirmTxt.text = confim;
            cancelTxt.text = cancel;
            resultAction = action;
            cancelBtn.SetActive(true);
        }

        public override void InitUI()
        {
            confirmBtn = GetObj("BtnConfirm");
            cancelBtn = GetObj("BtnCancel");

            titleTxt = GetCom<Text>("TxtTitle");
            tipTxt = GetCom<Text>("TxtTip");
            confirmTxt = GetCom<Text>("ConfirmText");
            cancelTxt = GetCom<Text>("CancelText");
        }
    }

    public class AlertVo
    {
        public string title;
        public string content;
    }


    public class AlertBox
    {
        public void Alert(string content)
        {
            // The short form uses an empty title, no callback and the default confirm label.
            Alert(string.Empty, content, null, "确定");
        }

        public void Alert(string title, string content, Action action = null, string confirm = "确定")
        {
            // Show runs before ShowWithOneBtn, because filling the view needs the text fields that
            // InitUI looks up.
            AlertUI ui = UIManager.Show<AlertUI, AlertMediator>(UILayer.TOP_LAYER, true);
            ui.ShowWithOneBtn(title, content, action,confirm);
        }


        public void Alert( string title, string content, Action<bool> action,string confirm,string cancel)
        {
            AlertUI ui = UIManager.Show<AlertUI, AlertMediator>(UILayer.TOP_LAYER, true);
            ui.ShowWithTwoBtn(title, content, action, confirm,cancel);
        }
    }
}
