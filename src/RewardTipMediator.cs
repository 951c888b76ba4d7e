/*
 * Mediates the reward popup: confirming plays the click sound, closes the popup, then asks the
 * delayed message queue to check for the next main-scene item.
 */
using FishRun;
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine.EventSystems;

public class RewardTipMediator : Mediator
{
    public new const string NAME = "RewardTipMediator";

    private RewardTipUI _ui;

    public RewardTipMediator(UIBase viewComponent) : base(NAME, viewComponent)
    {
        _ui = viewComponent as RewardTipUI;
        _ui.InitUI();
        // ConfirmBtn routes by name to OnClickConfirmBtn.
        _ui.BindButtons(this, "OnClick", "ConfirmBtn");
    }

    void OnClickConfirmBtn(PointerEventData p)
    {
        FishRun.AudioManager.instance.PlayEffect(FishRun.AudioEnum.Common_ClickBtn);
        UIManager.Close<RewardTipUI>();
        Framework.Queue.DelayMessageQueue.Instance.CheckMainSceneQueue();
    }
}
