/*
 * Gateway picker mediator. The constructor creates one view row per configured IpConfig,
 * preselects id 1 and binds Start. Start reads the selected id back from the view, looks it up
 * again in ConfigManager and sends "Connect.Ready" with that address. An unknown id only logs an
 * error. It lists no notification interests.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;
namespace FishRun
{
	public class GateWayMediator : Mediator
	{
		public new const string NAME = "GateWayMediator";
		private GateWayUI _ui;

		public GateWayMediator(UIBase viewComponent):
			base(NAME, viewComponent)
		{
			_ui = (GateWayUI)viewComponent;
			_ui.InitUI();
			_ui.BindButtons(this, new[]{
				"Start"
			},"OnClick");
            InitIPContent();
		}

		public override IList<string> ListNotificationInterests()
		{
			return new List<string>();
		}


		public override void HandleNotification(INotification notification)
		{
			
		}

		/// <summary>
		/// 初始化ip地址
		/// </summary>
		private void InitIPContent()
		{
			Dictionary<int, IpConfig> ips = Singleton<ConfigManager>.Instance.GetIpConfigs();
           
			// Id 1 is selected when any configs exist. If no config has ID 1, SetSelectIp does
			// nothing and no row starts on.
			int id = 1;
			foreach (int i in ips.Keys)
			{
                _ui.SetIPItem(ips[i]);
			}

			if (ips.Count > 0)
			{
				_ui.SetSelectIp(id);
			}
		}

		private void OnClickStart(PointerEventData e)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
			// Returns -1 when no toggle is on. That fails the ContainsKey check below and ends in
			// the error log.
			int id = _ui.GetSelectIpConfigID();
			Dictionary<int, IpConfig> ips = Singleton<ConfigManager>.Instance.GetIpConfigs();

			if (ips.ContainsKey(id))
			{
				string ip = ips[id].Ip;
                SendNotification("Connect.Ready", ip);
			}
			else
			{
				Debug.LogError("Error: cont find The ip!");
			}
		}
	}
}
