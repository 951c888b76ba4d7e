/*
 * View for the newbie guide. InitUI caches a guidance mask, a typewriter dialog, a tip panel, a
 * shield layer and an image dialog, then hides them all. The mask and the dialog are gated by
 * time. The mask allows continuing 2 seconds after MaskImg. Dialog text is typed one character
 * every 0.1 seconds and shows a notice icon when done, and dialog clicks open when a timer fires.
 * The mediator reads these gates through IsMaskContinue, IsDialogShowOver and IsCanClickDialog.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace FishRun
{
    public class NewBieUI : UIBase
    {
        public new const string RESOURCE_NAME = "NewBieUI";

        GuidanceMask _guidanceMask;
        GameObject _dialogLayer;
        Image _leftImg;
        Text _content, _title;
        string _dialogContent;
        float _letterPause;
        Image _notice;
        Coroutine _handle;
        GameObject _NewbieTip;
        GameObject _shieldLayer;
        Image _tipSpr;
        Text _tipContent, _tipTitle;
        bool _isMaskContinue;
        System.Action _maskEndCallback;
        bool _isDialogShowOver;
        GuidanceEventPenetrate _eventPenetrate;
        bool _isCanClickDialog;
        Image _newDialig_Bg;
        Text _newDialog_Content;
        GameObject _newDialog;
        public override void InitUI()
        {
            // Both the mask and the event pass-through component come from the same "MaskLayer"
            // object.
            _guidanceMask = GetCom<GuidanceMask>("MaskLayer");
            _eventPenetrate = GetCom<GuidanceEventPenetrate>("MaskLayer");
            _dialogLayer = GetObj("DialogLayer");
            _leftImg = GetCom<Image>("LeftImg");
            _notice = GetCom<Image>("Notice");
            _content = GetCom<Text>("Content");
            _title = GetCom<Text>("Title");
            _shieldLayer = GetObj("ShieldLayer");
            _NewbieTip = GetObj("NewbieTip");
            _tipSpr = GetCom<Image>("TipSprite");
            _tipContent = GetCom<Text>("TipContent");
            _tipTitle = GetCom<Text>("TipTitle");
            // Seconds per typed letter: a 20-character text takes about 2 seconds.
            _letterPause = 0.1f;

            _newDialig_Bg = GetCom<Image>("ContentImg");
            _newDialog_Content = GetCom<Text>("NewContent");
            _newDialog = GetObj("NewDialog");
            // Hiding every part leaves the guide blank until a notification shows something.
            HideDialog();
            HideMask();
            HideTip();
            HideShieldLayer();
            HideNewDialog();
        }

        public void MaskImg(RectTransform target, bool isQuare, System.Action callback, bool isCanTouch)
        {
            _guidanceMask.gameObject.SetActive(true);
            _guidanceMask.SetTarget(target, isQuare);
            // The touch permission and the step callback go to the pass-through component, which
            // handles touches on the target.
            _eventPenetrate.SetTarget(target.gameObject, isCanTouch, callback);
            _isMaskContinue = false;
            // Each call starts its own 2-second timer.
            StartCoroutine(MaskRunDone());
        }

        IEnumerator MaskRunDone()
        {
            yield return new WaitForSeconds(2);
            _maskEndCallback = null;
            _isMaskContinue = true;
            // Only after the delay is touch handling switched on, together with the continue flag.
            _eventPenetrate.SetHandleTouch(_isMaskContinue);
        }

        public bool IsMaskContinue()
        {
            return _isMaskContinue;
        }
        public void HideMask()
        {
            _isMaskContinue = false;
            // Clears the flag first so touch handling is off before the targets are dropped.
            _eventPenetrate.SetHandleTouch(_isMaskContinue);
            _eventPenetrate.SetTarget(null, false, null);
            _guidanceMask.gameObject.SetActive(false);
            _guidanceMask.SetTarget(null, false);
        }

        public void ShowDialog(string title, string content)
        {
            _dialogLayer.SetActive(true);
            _title.text = title;
            _dialogContent = content;
            // The label and notice are reset so the new text is typed from empty.
            _content.text = string.Empty;
            if (_notice)
                _notice.gameObject.SetActive(false);
            // Stopping the old writer prevents two coroutines appending to the same label.
            if (_handle != null) StopCoroutine(_handle);
            _handle = StartCoroutine(OnStartWriter());
            _isDialogShowOver = false;
            _isCanClickDialog = false;
            // Clicks are blocked until this timer fires, even if the text finishes first.
            TimeTaskManager.AddTimer(1500, 0, () =>
            {
                _isCanClickDialog = true;
            });
        }

        IEnumerator OnStartWriter()
        {
            // Appends one character, then waits _letterPause before the next.
            foreach (char letter in _dialogContent.ToCharArray())
            {
                _content.text += letter;
                yield return new WaitForSeconds(_letterPause);
            }
            // Shows the notice, clears the handle and marks the text finished; ShowDialogOver
            // reaches the same end state.
            OnEndWirter();
            _handle = null;
            _isDialogShowOver = true;
        }

        void OnEndWirter()
        {
            if (_notice)
                _notice.gameObject.SetActive(true);
        }
        public void HideDialog()
        {
            _dialogLayer.SetActive(false);
        }

        public bool IsDialogShowOver()
        {
            return _isDialogShowOver;
        }

        public bool IsCanClickDialog()
        {
            return _isCanClickDialog;
        }
        /// <summary>
        /// Skipping the typing: stops the writer and puts the full text in place at once.
        /// </summary>
        public void ShowDialogOver()
        {
            if (_handle != null) StopCoroutine(_handle);
            _handle = null;
            _isDialogShowOver = true;
            _content.text = _dialogContent;
            OnEndWirter();
        }

        public void ShowTips(Sprite sp, string title, string content)
        {
            _NewbieTip.SetActive(true);
            _tipSpr.sprite = sp;
            // Resized only when a sprite was given; a null sprite keeps the old size.
            if (_tipSpr.sprite != null)
                _tipSpr.SetNativeSize();
            _tipTitle.text = title;
            _tipContent.text = content;
        }

        public void HideTip()
        {
            _NewbieTip.SetActive(false);
        }

        public void ShowShieldLayer()
        {
            _shieldLayer.SetActive(true);
        }

        public void HideShieldLayer()
        {
            _shieldLayer.SetActive(false);
        }

        public void HideNewDialog()
        {
            _newDialog.SetActive(false);
        }
        public void ShowNewDialog(Sprite sp, string content)
        {
            _newDialog.SetActive(true);
            // A null sprite keeps the previous background image.
            if (sp)
            {
                _newDialig_Bg.sprite = sp;
            }
        }
    }
}
