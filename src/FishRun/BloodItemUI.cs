/*
 * Colours one health segment green for the local player and red for others, and animates it
 * between a normal state, a half state and a dim white state. SetIsLocal should run before InitUI,
 * because InitUI applies the normal colour at once and the colour only changes again on the next
 * state call. Each state call first stops any running blink, so the latest call wins.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
    public class BloodItemUI : UIBase
    {
        public const string RESOURCE_NAME = "BloodItemUI";
        private Image m_BloodImage;
        private bool m_IsLocal;
        private Color m_ColorRed = new Color(255 / 255.0f, 78 / 255.0f, 78 / 255.0f);
        private Color m_ColorGreen = new Color(80 / 255.0f, 243 / 255.0f, 164 / 255.0f);

        private Color m_HalfRed = new Color(223 / 255.0f, 103 / 255.0f, 103 / 255.0f);
        private Color m_HalfGreen = new Color(93 / 255.0f, 208 / 255.0f, 171 / 255.0f);

        private Color m_ColotWhite_Other = new Color(122 / 255.0f, 31 / 255.0f, 31 / 255.0f);
        private Color m_ColotWhite_Self = new Color(7 / 255.0f, 96 / 255.0f, 87 / 255.0f);

        private float m_Interval = 0.2f;
        /// <summary>
        /// True for the normal state and false for the white one. RecoverHp and LostHp set it
        /// immediately, before their blink finishes.
        /// </summary>
        public bool m_IsNomalOrWhite;
        public override void InitUI()
        {
            base.InitUI();
            m_BloodImage = GetCom<Image>("BloodImage");
            NormalState();
        }

        public void SetIsLocal(bool isLocal)
        {
            m_IsLocal = isLocal;
        }

        private void NormalState()
        {
            m_BloodImage.color = GetNormalColor();
            m_IsNomalOrWhite = true;
        }

        private void WhiteState()
        {
            m_BloodImage.color = GetWhiteStateColor();
            m_IsNomalOrWhite = false;
        }

        public void RecoverHp()
        {
            StopAllCoroutines();
            StartCoroutine(BloodEffect(true));
            m_IsNomalOrWhite = true;
        }

        public void LostHp()
        {
            StopAllCoroutines();
            StartCoroutine(BloodEffect(false));
            m_IsNomalOrWhite = false;
        }

        /// <summary>
        /// Jumps straight to the final colour with no blink, cancelling any blink in progress.
        /// </summary>
        public void UpdateUI(bool isNormal)
        {
            StopAllCoroutines();
            if (isNormal)
            {
                NormalState();
            }
            else
            {
                WhiteState();
            }
        }

        /// <summary>
        /// 处理血块效果
        /// </summary>
        System.Collections.IEnumerator BloodEffect(bool isRecover)
        {
            // Blinks half, target, half, target in 0.2 second steps, so the segment settles on the
            // target colour about 0.6 seconds after the call.
            m_BloodImage.color = GetHalfStateColor();
            yield return new WaitForSeconds(m_Interval);
            m_BloodImage.color = isRecover ? GetNormalColor() : GetWhiteStateColor();
            yield return new WaitForSeconds(m_Interval);
            m_BloodImage.color = GetHalfStateColor();

            yield return new WaitForSeconds(m_Interval);
            m_BloodImage.color = isRecover ? GetNormalColor() : GetWhiteStateColor();
        }

        private Color GetNormalColor()
        {
            return m_IsLocal ? m_ColorGreen : m_ColorRed;
        }

        private Color GetHalfStateColor()
        {
            return m_IsLocal ? m_HalfGreen : m_HalfRed;
        }

        private Color GetWhiteStateColor()
        {
            return m_IsLocal ? m_ColotWhite_Self : m_ColotWhite_Other;
        }
    }
}
