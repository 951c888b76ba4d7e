/*
 * Mediates the quality choice. The current setting is loaded into isNormal, and the two quality
 * buttons change only this local choice and its highlight. Sure saves the choice to GameSetting
 * and closes the view; nothing is saved before that.
 */
using FishRun;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine.EventSystems;

namespace FishRun
{
    public class SelectGameQuilityMediator : Mediator
    {
        public new const string NAME = "SelectGameQuilityMediator";
        private SelectGameQuilityUI _ui;
        private bool isNormal;

        public SelectGameQuilityMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _ui = viewComponent as SelectGameQuilityUI;
            _ui.InitUI();
            _ui.BindButtons(this, "OnClick", "QualityFast", "QualityNormal", "Sure");

            // true stands for normal quality and false for fast, matching the two button handlers
            // below.
            isNormal = GameSetting.Instance.GameQuality;
            ShowSelectImg();
        }

        void OnClickQualityFast(PointerEventData e)
        {
            isNormal = false;
            ShowSelectImg();
        }

        void OnClickQualityNormal(PointerEventData e)
        {
            isNormal = true;
            ShowSelectImg();
        }

        void ShowSelectImg()
        {
            _ui.SetSelectFast(!isNormal);
            _ui.SetSelectNormal(isNormal);
        }
        
        void OnClickSure(PointerEventData e)
        {
            GameSetting.Instance.SetGameQuality(isNormal);
            UIManager.Close<SelectGameQuilityUI>();
        }
    }
}
