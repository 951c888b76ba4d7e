/*
 * Mediates the login choice screen: each button plays the click sound, opens the phone
 * registration view or the tourist login view with its mediator, then closes this view.
 */
using UnityEngine.EventSystems;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using FishRun;

namespace FishRun
{
    public class SelectLoginMediator : Mediator
    {
        public new const string NAME = "SelectLoginMediator";
        private SelectLoginUI _ui;

        public SelectLoginMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _ui = viewComponent as SelectLoginUI;
            _ui.InitUI();
            // The two buttons route by name to OnClickTouristBtn and OnClickPhoneNumberBtn.
            _ui.BindButtons(this, "OnClick", "TouristBtn", "PhoneNumberBtn");
        }

        void OnClickPhoneNumberBtn(PointerEventData data)
        {
            AudioManager.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            UIManager.Show<RigisterUI, RigisterMediator>(UILayer.BASE_LAYER, true);
            UIManager.Close<SelectLoginUI>();
        }

        void OnClickTouristBtn(PointerEventData data)
        {
            AudioManager.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            UIManager.Show<TouristLoginUI, TouristLoginMediator>(UILayer.BASE_LAYER, true);
            UIManager.Close<SelectLoginUI>();
        }
    }
}
