/*
 * Steps through tutorial pictures. It starts at ID 1, and each click on the picture looks up the
 * novice row for the current ID and shows the picture of its NextId. When the row is missing or
 * NextId is -1, a completion message goes to the server. The "NewBie.End" notification then
 * switches to the main scene.
 */
using System.Collections.Generic;
using AutoGen;
using FishRun;
using Framework.Network;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NoviceMediator:Mediator
{
	public new const string NAME = "NewBieMediator";
	NoviceUI _ui;
	int startID = 0;
	public NoviceMediator(UIBase viewComponent) : base(NAME, viewComponent)
	{
		_ui= (NoviceUI)viewComponent;
		_ui.InitUI();
		_ui.BindButtons(this, new string[] { "NovicePic" }, "OnClick");
		startID = 1;
		ShowNOvicePic(startID);
	}

	void OnClickNovicePic(PointerEventData e)
	{
	   
	    NoviceStruct noviceStruct = AppFacade.DManager.DDataTableManager.GetNovice(startID);
	    // NextId -1 marks the last picture, e.g. 1 to 2 to 3 to -1, then completion is sent.
	    if (noviceStruct != null && noviceStruct.NextId != -1)
	    {
            startID = noviceStruct.NextId;
            ShowNOvicePic(startID);
	    }
	    else
	    {
	        CSCompleteNovice p=new CSCompleteNovice();
	        p.IsComplete = true;
	        NetworkManager.Instance.SendMsgToServer(p);
	    }
	   
	}

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>()
        {
           "NewBie.End"
        };
    }
    public override void HandleNotification(INotification notification)
    {
        if (notification.Name == "NewBie.End")
        {
            Main.ChangeScene<MainScene>();
        }
    }

    void ShowNOvicePic(int id)
	{
		string assetPath = AppFacade.DManager.DDataTableManager.GetNovicePicPath(id);
		Sprite sp= ResourcesMgr.LoadSprite(assetPath);
		// A missing sprite is only logged; SetNovicePic ignores null.
		if (!sp)
			Debug.LogErrorFormat(" the id is {0} pic path is error",id);
	    _ui.SetNovicePic(sp);
	}
}
