/*
 * Emoji picker view. InitUI looks up the "BgImage" child and exposes it as EmojiRoot, whose
 * children the mediator uses as the emoji slots.
 */
using UnityEngine;
using UnityEngine.UI;
namespace FishRun
{
	public class EmojiUI : UIBase
	{
		public const string RESOURCE_NAME = "EmojiUI";
		private Transform m_EmojiRoot;

		public Transform EmojiRoot
		{ get { return m_EmojiRoot; } }

		public override void InitUI()
		{
			base.InitUI();

 			// EmojiRoot stays null until InitUI has run.
 			m_EmojiRoot  = GetCom<Transform>("BgImage");
		}
	}
}
