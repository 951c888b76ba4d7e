/*
 * Settings view with three on/off choices: background music, sound effects and shadow. Each choice
 * owns four markers, a selected and a not-selected one for both its on and its off button. Setting
 * a choice writes its m_data slot and toggles the four so exactly one marker of each pair shows.
 * SetUIData replaces the stored flags, and UpdateUIData redraws all three from them. InitUI must
 * run first so the markers exist.
 */
using UnityEngine.UI;
using UnityEngine;
namespace FishRun
{
	public class GameSettingUI : UIBase
	{
		public const string RESOURCE_NAME = "GameSettingUI";
		private Text m_PlayerIdText;

		private GameObject m_BGMOpenSelect;

		private GameObject m_BGMOpenNotSelect;

		private GameObject m_BGMCloseSelect;

		private GameObject m_BGMCloseNotSelect;

		private GameObject m_GameAudioEffectOpenSelect;

		private GameObject m_GameAudioEffectOpenNotSelect;

		private GameObject m_GameAudioEffectCloseSelect;

		private GameObject m_GameAudioEffectCloseNotSelect;

		private GameObject m_ShadowEffectOpenSelect;

		private GameObject m_ShadowEffectOpenNotSelect;

		private GameObject m_ShadowEffectCloseSelect;

		private GameObject m_ShadowEffectCloseNotSelect;

		/// <summary>
		/// Flags by index: 0 music, 1 effects, 2 shadow. After SetUIData this is the caller's own
		/// array, so the click handlers write into it.
		/// </summary>
		private bool[] m_data = new bool[3];



		public override void InitUI()
		{
			base.InitUI();
			 m_PlayerIdText                 = GetCom<Text>("PlayerIdText");
			 m_BGMOpenSelect                = GetObj("BGMOpenSelect");
			 m_BGMOpenNotSelect             = GetObj("BGMOpenNotSelect"); 
			 m_BGMCloseSelect               = GetObj("BGMCloseSelect"); 
			 m_BGMCloseNotSelect            = GetObj("BGMCloseNotSelect"); 
			 m_GameAudioEffectOpenSelect    = GetObj("GameAudioEffectOpenSelect"); 
			 m_GameAudioEffectOpenNotSelect = GetObj("GameAudioEffectOpenNotSelect"); 
			 m_GameAudioEffectCloseSelect   = GetObj("GameAudioEffectCloseSelect"); 
			 m_GameAudioEffectCloseNotSelect= GetObj("GameAudioEffectCloseNotSelect"); 
			 m_ShadowEffectOpenSelect       = GetObj("ShadowEffectOpenSelect"); 
			 m_ShadowEffectOpenNotSelect    = GetObj("ShadowEffectOpenNotSelect"); 
			 m_ShadowEffectCloseSelect      = GetObj("ShadowEffectCloseSelect"); 
			 m_ShadowEffectCloseNotSelect   = GetObj("ShadowEffectCloseNotSelect"); 
		}

		public void OnClickBGMOpenBtn()
		{
			BGMOpen(true);
		}

		public void OnClickBGMCloseBtn()
		{
			BGMOpen(false);
		}
		
		private void BGMOpen(bool isOpen)
		{
			// For true, the on button shows selected and the off button not-selected. For false,
			// BGMOpenNotSelect and BGMCloseSelect are active instead.
			m_data[0] = isOpen;
			m_BGMOpenSelect.SetActive(isOpen);
			m_BGMOpenNotSelect.SetActive(!isOpen);
			m_BGMCloseSelect.SetActive(!isOpen);
			m_BGMCloseNotSelect.SetActive(isOpen);

		}

		public void OnClickGameAudioEffectOpenBtn()
		{
			GameAudioEffectOpen(true);
			
		}

		public void OnClickGameAudioEffectCloseBtn()
		{
			GameAudioEffectOpen(false);

		}

		private void GameAudioEffectOpen(bool isOpen)
		{
			// Same marker pattern as BGMOpen, for slot 1.
			m_data[1] = isOpen;
			m_GameAudioEffectOpenSelect.SetActive(isOpen);
			m_GameAudioEffectOpenNotSelect.SetActive(!isOpen);
			m_GameAudioEffectCloseSelect.SetActive(!isOpen);
			m_GameAudioEffectCloseNotSelect.SetActive(isOpen);


		}

		public void OnClickShadowEffectOpenBtn()
		{
			ShadowEffectOpen(true);

		}

		public void OnClickShadowEffectCloseBtn()
		{
			ShadowEffectOpen(false);

		}

		private void ShadowEffectOpen(bool isOpen)
		{
			// Same marker pattern, for slot 2. The mediator's NormalEffect and FastEffect buttons
			// drive it.
			m_data[2] = isOpen;
			m_ShadowEffectOpenSelect.SetActive(isOpen);
			m_ShadowEffectOpenNotSelect.SetActive(!isOpen);
			m_ShadowEffectCloseSelect.SetActive(!isOpen);
			m_ShadowEffectCloseNotSelect.SetActive(isOpen);


		}

		/// <summary>
		/// The parameter hides the field, hence this.m_data. The reference is stored, not copied,
		/// and must hold at least three flags or UpdateUIData and the setters throw.
		/// </summary>
		public void SetUIData(bool[] m_data)
		{
            this.m_data = m_data;
		}



		public void UpdateUIData()
		{

			BGMOpen(m_data[0]);
			GameAudioEffectOpen(m_data[1]);
			ShadowEffectOpen(m_data[2]);
		}

		public void SetPlayerId(int id)
		{
			// Skips the write if the label was not found or InitUI has not run.
			if (m_PlayerIdText)
			{
				// D6 pads to six digits, so id 42 shows "玩家ID: 000042" (player ID). Longer ids
				// print in full.
				m_PlayerIdText.text = string.Format("玩家ID: {0:D6}", id);
			}
		}
	}


}
