/*
 * Debug overlay view. InitUI finds the ping, version and frame-rate labels by child name, and the
 * setters format a value into a label and colour it by band.
 */
using UnityEngine;
using UnityEngine.UI;
namespace FishRun
{
	public class DebugInfoUI : UIBase
	{
		public const string RESOURCE_NAME = "DebugInfo";
		private Text  fps;
		private Text  ping;
		private Text  version;

		public override void InitUI()
		{
			base.InitUI();

			ping        = GetCom<Text>("Ping");
			version     = GetCom<Text>("Version");
			fps         = GetCom<Text>("Fps");

			ping.text     = string.Empty;
			// The frame-rate label starts at 30, which shows white. Ping and version start empty
			// until the mediator sets them.
			SetFps(30);
			version.text  = string.Empty;
		}



		public void SetPing(int pingValue)
		{
			ping.text = string.Format("Ping:{0}",pingValue);
			// Ping bands: 60 or less is white, 61 to 199 is yellow and 200 or more is red. For
			// example, 150 is yellow.
			ping.color = pingValue <= 60 ? Color.white : pingValue < 200 ? Color.yellow : Color.red;
		}

		public void SetVersion(string version)
		{
			this.version.text = version;
		}

		public void SetFps(int ftpValue)
		{
			fps.text = string.Format("Fps:{0}",ftpValue);
			// Frame-rate bands: 20 or more is white, 16 to 19 is yellow and 15 or less is red. For
			// example, 18 is yellow.
			fps.color = ftpValue >= 20 ? Color.white : ftpValue > 15 ? Color.yellow : Color.red;
		}

	}
}
