/*
 * Connects the debug overlay to PureMVC notifications. The constructor initializes the view and
 * writes the configured version once. After that, "Game.Ping" and "Game.Ftp" notifications carry
 * int bodies, which go to the view's ping and frame-rate labels.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;


namespace FishRun
{
	public class DebugInfoMediator : Mediator
	{
		public new const string NAME = "DebugInfoMediator";
		private DebugInfoUI _ui;

		public DebugInfoMediator(UIBase viewComponent):
			base(NAME, viewComponent)
		{
			// The cast throws if the view is not a DebugInfoUI. InitUI must run before
			// SetGameVerison because the version label is looked up there.
			_ui = (DebugInfoUI)viewComponent;
			_ui.InitUI();
			SetGameVerison();
		}


		public override IList<string> ListNotificationInterests()
		{
			
			return new List<string>(new[]
			{
				"Game.Ping",
				"Game.Ftp"

			});
		}


		public override void HandleNotification(INotification notification)
		{
			if (notification.Name == "Game.Ping")
			{
				// The body is unboxed straight to int, so a body of any other type, even another
				// numeric type, throws InvalidCastException.
				int value = (int)notification.Body;
				_ui.SetPing(value);
			}
			else if (notification.Name == "Game.Ftp")
			{
				int value = (int)notification.Body;
				_ui.SetFps(value);
			}
		}

		private void SetGameVerison()
		{
			string version = Singleton<ConfigManager>.Instance.GetVersion();
			_ui.SetVersion(version);
		}


	}
}
