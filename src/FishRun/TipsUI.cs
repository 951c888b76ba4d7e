/*
 * Floating tip that lasts two seconds. ShowTips sets its text, colour and size; Update fades the
 * text over the last second and hands the tip back to UIManager once the time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
    public class TipsUI : UIBase
    {
        public const string RESOURCE_NAME = "TipsUI";

        private Image _bg;
        private Text _content;
        private float time = 2f;
        
        public override void InitUI()
        {
            base.InitUI();
            _bg = GetCom<Image>(RESOURCE_NAME);
            _content = GetCom<Text>("Content");
            time = 2f;
        }

        public void ShowTips(string content, Color color, int size)
        {
            _content.text = content;
            _content.color = color;
            _content.fontSize = size;
        }

        private void Update()
        {
            time -= Time.deltaTime;
            if (time < 1)
            {
                var c = _content.color;
                // Alpha equals the time left, so 0.4 seconds left gives 0.4 opacity; since time
                // starts at 2, fading begins after one second.
                c.a = time;
                _content.color = c;
                if(time < 0)
                {
                    UIManager.RecyleOneTip(this);
                }
            }
        }
    }
}
