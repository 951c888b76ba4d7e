/*
 * Handles the server reply to a model change, message 52. On Result 0 it stores the new ModelId in
 * UserProxy and sends ChangeModel_Success with that id; otherwise it sends ChangeModel_Failed with
 * the result code.
 */
using PureMVC.Interfaces;
using AutoGen;

using Framework.Message;
using Framework;
using UnityEngine;



/// <summary>
/// 模型修改
/// </summary>
public class ChangeModelHandler : HandlerBase
{

    protected override void RegisterMessages()
    {
        RegisterMessage(52, OnChangeModel);
    }

    private void OnChangeModel(IMessage obj)
    {
        var msg = obj as MessageElement;
        SCModifyModel p = msg.GetMessageBody() as SCModifyModel;
        if (p.Result == 0)
        {
            var proxy = AppFacade.RetrieveProxy<FishRun.UserProxy>();
            proxy.ModelId = p.ModelId;
            SendNotification("ChangeModel_Success", p.ModelId);
        }
        else
        {
            SendNotification("ChangeModel_Failed", p.Result);
        }
    }
}
