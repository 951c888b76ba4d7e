/*
 * View for the matching screen: it caches the cancel button and the matching label, shows or hides
 * the button, and runs a coroutine that redraws the label with one to three trailing dots every
 * 0.6 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
	public class MatchingUI : UIBase
	{
		public new const string RESOURCE_NAME = "MatchingUI";
		private GameObject cancelObj;
		private Text _matching;
		private Coroutine Handle;
		public override void InitUI()
		{
			base.InitUI();
			cancelObj = GetObj("CancelBtn");
			_matching = GetCom<Text>("Matching");		
		}

		public void SetCancelBtn(bool active)
		{
			if (cancelObj) {
				cancelObj.SetActive(active);
			}
		}

		public void ShowMatchingText()
		{
			gameObject.SetActive(true);
			// Stopping the previous handle keeps a single animation running when this is called
			// again.
			if (Handle != null) StopCoroutine(Handle);
			Handle = StartCoroutine(ShowLoading());
		}

		IEnumerator ShowLoading()
		{
			var count = 0;
			while (true) {
				// count cycles 0, 1, 2, giving 1, 2 and 3 dots, then wraps back to one dot.
				count %= 3;
				string str = "匹配中";
				for (int i = 1; i <= count + 1; i++) {
					str += ".";
				}
				if (_matching) {
					_matching.text = str;
				}
				yield return new WaitForSeconds(0.6f);
				count++;
			}
		}
	}
}
