/*
 * Mediator for the settings panel. It binds nine named buttons, then fills the view with the user
 * id and the three current GameSetting flags. Each choice handler plays the click sound, updates
 * the view's markers and then writes the same value to GameSetting. Close and the mask both close
 * the panel, and logout asks for confirmation first.
 */
using UnityEngine.EventSystems;
using PureMVC.Patterns;
using UnityEngine;
namespace FishRun
{
	public class GameSettingMediator : Mediator
	{
		public new const string NAME = "GameSettingMediator";
		private GameSettingUI _ui;


		public GameSettingMediator(UIBase viewComponent):
			base(NAME, viewComponent)
		{
			_ui = (GameSettingUI)viewComponent;
			_ui.InitUI();
			_ui.BindButtons(this, new[]
			{
				"CloseBtn",
				"BGMOpenBtn",
				"BGMCloseBtn",
				"GameAudioEffectOpenBtn",
				"GameAudioEffectCloseBtn",
				"NormalEffect",
				"FastEffect",
				"LogoutBtn",
				"MaskImage",
			},"OnClick");
			// Runs after _ui.InitUI, so the player id label has already been looked up.
			InitUI();
		}

		private void OnClickCloseBtn(PointerEventData p)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
			UIManager.Close<GameSettingUI>();
		}

		private void OnClickBGMOpenBtn(PointerEventData q)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
			_ui.OnClickBGMOpenBtn();
			Singleton<GameSetting>.Instance.SetBGOpen(true);
		}
		private void OnClickBGMCloseBtn(PointerEventData q)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
			_ui.OnClickBGMCloseBtn();
			Singleton<GameSetting>.Instance.SetBGOpen(false);
		}
		private void OnClickGameAudioEffectOpenBtn(PointerEventData q)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
			_ui.OnClickGameAudioEffectOpenBtn();
			Singleton<GameSetting>.Instance.SetEffectOpen(true);
		}
		private void OnClickGameAudioEffectCloseBtn(PointerEventData q)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
			_ui.OnClickGameAudioEffectCloseBtn();
			Singleton<GameSetting>.Instance.SetEffectOpen(false);
		}
		/// <summary>
		/// NormalEffect drives the shadow markers on and sets GameQuality true. FastEffect below
		/// does the reverse.
		/// </summary>
		private void OnClickNormalEffect(PointerEventData q)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
			_ui.OnClickShadowEffectOpenBtn();
			Singleton<GameSetting>.Instance.SetGameQuality(true);
		}
		private void OnClickFastEffect(PointerEventData q)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
			_ui.OnClickShadowEffectCloseBtn();
			Singleton<GameSetting>.Instance.SetGameQuality(false);
		}
		private void OnClickLogoutBtn(PointerEventData q)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);

            // The dialog warns, in Chinese, that after closing, phone-registered players must log
            // in again with a verification code. The buttons are confirm and cancel.
            new AlertBox().Alert("警告", "  关闭后，手机注册玩家需要重新通过验证码登录!", (bool b) =>
            {
                // Only a true result closes home and settings and shows the logout screen. Any
                // other result leaves everything open.
                if (b)
                {
					UIManager.Close<HomeUI>();
					UIManager.Close<GameSettingUI>();
					UIManager.Show<LogoutUI, LogoutMediator>(UILayer.BASE_LAYER, true);
				}
            }, "确定", "取消");
		}

		private void OnClickMaskImage(PointerEventData q)
		{
			MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
			UIManager.Close<GameSettingUI>();
		}

		private void InitUI()
		{
			_ui.SetPlayerId(AppFacade.RetrieveProxy<UserProxy>().UserId);
			// The order must match GameSettingUI's indexes: 0 music, 1 sound effects, 2 quality.
			// SetUIData only stores the array; markers redraw through UpdateUIData or a choice
			// handler.
			_ui.SetUIData(new[]
			{
				Singleton<GameSetting>.Instance.BGOpen,
				Singleton<GameSetting>.Instance.EffectOpen,
				Singleton<GameSetting>.Instance.GameQuality
			});
		}


	}
}
