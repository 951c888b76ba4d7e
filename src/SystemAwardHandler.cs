/*
 * On a system award message, it sends AddApperance with the reward's client position from Point,
 * then adds a RewardTipUI to the middle UI layer. The tip shows the name and award text carried in
 * the message.
 */
using Framework;
using Framework.Protocol;
using FishRunCore;
using UnityEngine;

public class SystemAwardHandler : HandlerBase
{
    public SystemAwardHandler(){}
    
    protected override void RegisterMessages()
    {
        RegisterMessage((int)ServerMessage.S_SYSTEM_AWARD, OnSystemAward);
    }
    
    void OnSystemAward(IMessage obj)
    {
        Framework.Message.MessageElement msgElement = obj as Framework.Message.MessageElement;
        AutoGen.SCSystemAward body = msgElement.GetMessageBody() as AutoGen.SCSystemAward;

        int playerId = body.PlayerId;
        string realName = body.Name;
        string award = body.Award;

        AppFacade.SendNotification(NotificationDefine.AddApperance, FishRun.Point.Instance.RewardClientPos);

        //  启用奖励提示
        FishRun.RewardTipUI rui = FishRun.MediatorManager.AddUI<FishRun.RewardTipUI>(UILayerType.Middle, false, 0) as FishRun.RewardTipUI;
        rui.Show(realName, award);
    }
}
