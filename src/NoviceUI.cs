/*
 * Shows a tutorial sprite on "NovicePic" at native size; a null sprite or missing image leaves it
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoviceUI:UIBase
{
	public new const string RESOURCE_NAME = "NoviceUI";

    private Image novicePic;
	public override void InitUI()
	{
		base.InitUI();

	    novicePic = GetCom<Image>("NovicePic");
	}

	public void SetNovicePic(Sprite sp)
	{
		if (sp && novicePic)
		{
			novicePic.sprite = sp;
			novicePic.SetNativeSize();
		}
	}
}
