/*
 * Connects the newbie guide view to NewBieController. Controller notifications show or hide the
 * mask highlight, the typed dialog, the tip panel, the shield layer and the image dialog, and
 * carry a NewBieConfig where content is needed. Clicks on those elements advance the guide through
 * MoveToNextNewBieStep. A dialog click first finishes the typing and only later advances. Skip
 * asks for confirmation before reporting the guide as complete.
 */
using System.Collections.Generic;
using Config;
using PureMVC.Interfaces;
using UnityEngine;
using UnityEngine.EventSystems;
namespace FishRun
{
    public class NewBieMediator : PureMVC.Patterns.Mediator
    {
        public new const string NAME = "NewBieMediator";
        NewBieUI _ui;

        public NewBieMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _ui = (NewBieUI)viewComponent;
            _ui.InitUI();
            // Each name is joined with the "OnClick" prefix to match a handler below.
            _ui.BindButtons(this, new string[] { "DialogLayer", "Tip", "TipBg", "Skip", "NewDialog" }, "OnClick");
        }
         

        private void OnClickDialogLayer(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            if (!_ui.IsDialogShowOver())//文字没有显示完毕直接显示完成
            {
                _ui.ShowDialogOver();
            }
            else if (_ui.IsCanClickDialog())
            {
                // Advancing needs both the finished text and IsCanClickDialog, which a timer
                // started in ShowDialog sets; a click before that timer only plays the sound.
                Singleton<NewBieController>.Instance.MoveToNextNewBieStep();
            }
        }

        private void OnClickTipBg(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            // Tip background and tip clicks both advance at once, with no delay gate.
            Singleton<NewBieController>.Instance.MoveToNextNewBieStep();
        }

        private void OnClickTip(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            Singleton<NewBieController>.Instance.MoveToNextNewBieStep();
        }

        private void OnClickMaskLayer(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            // IsMaskContinue turns true 2 seconds after MaskImg; earlier clicks only play the
            // sound.
            if (_ui.IsMaskContinue())
            {
                Singleton<NewBieController>.Instance.MoveToNextNewBieStep();
            }

        }

        private void OnClickSkip(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            AlertBox box = new AlertBox();
            box.Alert("提示", "确定要跳过新手教程吗？", b =>
            {
                // Only the confirm choice sends completion; cancel just closes the alert.
                if (b)
                {
                    Singleton<NewBieController>.Instance.SendCompleteNewbie();
                }
            }, "确定", "取消");
        }

        private void OnClickNewDialog(PointerEventData e)
        {
            Singleton<NewBieController>.Instance.MoveToNextNewBieStep();
        }
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
            {
                "NewBie.MaskBtn",//显示引导图片
				"NewBie.ShowDialog",//显示对话框
				"NewBie.HideDialog",
                "NewBie.HideMask",
                "NewBie.ShowTips",
                "NewBie.HideTips",
                "NewBie.HideShield",
                "NewBie.ShowShield",
                "NewBie.End",
                "NewBie.ShowNewDialog",
                "NewBie.HidenewDialog"
            };
        }

        /// <summary>
        /// Branches by notification name; the show branches read their data from a NewBieConfig
        /// body.
        /// </summary>
        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == "NewBie.MaskBtn")
            {
                NewBieConfig data = notification.Body as NewBieConfig;
                // Condition holds the name of a scene object; its RectTransform is the highlighted
                // target. The callback advances the step. Touch through the mask is allowed only
                // when Condition is "Speed".
                GameObject go = GameObject.Find(data.Condition);
                _ui.MaskImg(go.transform as RectTransform, false, () =>
                {
                    Singleton<NewBieController>.Instance.MoveToNextNewBieStep();
                }, data.Condition == "Speed");
            }
            else if (notification.Name == "NewBie.ShowDialog")
            {
                NewBieConfig data = notification.Body as NewBieConfig;
                // Condition is used as the dialog title and Content as its typed text.
                _ui.ShowDialog(data.Condition, data.Content);
            }
            else if (notification.Name == "NewBie.ShowTips")
            {
                NewBieConfig data = notification.Body as NewBieConfig;
                // For tips, Condition is a sprite resource path.
                Sprite sp = ResourcesMgr.Load<Sprite>(data.Condition);
                // Content "A#B" gives title A and text B; text without '#' gives an empty title
                // and the whole text. Parts after a second '#' are dropped.
                var content = data.Content.Split('#');
                if (content.Length >= 2)
                    _ui.ShowTips(sp, content[0], content[1]);
                else
                    _ui.ShowTips(sp, string.Empty, content[0]);
            }
            else if (notification.Name == "NewBie.HideDialog")
            {
                _ui.HideDialog();
            }
            else if (notification.Name == "NewBie.HideMask")
            {
                _ui.HideMask();
            }
            else if (notification.Name == "NewBie.HideTips")
            {
                _ui.HideTip();
            }
            else if (notification.Name == "NewBie.ShowShield")
            {
                _ui.ShowShieldLayer();
            }
            else if (notification.Name == "NewBie.HideShield")
            {
                _ui.HideShieldLayer();
            }
            else if (notification.Name == "NewBie.End")
            {

            }
            else if (notification.Name == "NewBie.HidenewDialog")
            {
                _ui.HideNewDialog();
            }
            else if (notification.Name == "NewBie.ShowNewDialog")
            {
                NewBieConfig data = notification.Body as NewBieConfig;
                // Condition is again a sprite path, loaded for the image dialog background.
                Sprite sp = ResourcesMgr.Load<Sprite>(data.Condition);
                _ui.ShowNewDialog(sp, data.Content);
            }
        }
    }
}
