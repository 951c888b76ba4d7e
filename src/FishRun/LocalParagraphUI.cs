/*
 * Shows the division result: an emblem, five star images, a progress slider, a message and a
 * continue button. The mediator sets the starting state with ShowDivision, ShowStars and SetSlider
 * and stores the target with SetUIAnimationData. ShowUIAnimation then runs coroutines that fill
 * the slider once per star gained, lighting a star each time it reaches full and moving to a new
 * emblem after five stars; the last run updates the message and shows the continue button.
 */
using System.Collections;
using System.Collections.Generic;
using Framework.UI;
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
    public class LocalParagraphUI : UIBase
    {
        public new const string RESOURCE_NAME = "LocalParagraphUI";

        private Slider _paragraphSlider;

        private Text _congratulationText;

        private Text _btnText;

        private Image _division;

        private List<Image> _stars;

        private Sprite[] starSpr = new Sprite[2];
        private GameObject m_ContinueBtn;
        private int m_LastStarCount;
        private Sprite m_SpriteNew;
        private float m_SliderNew;
        private int m_GetStars;
        private float m_StardInterVal = 1;
        private float m_SliderOld;
        private ParagraphVo m_Vo;
        private DivisionStatus m_State;
        public LocalParagraphUI() : base()
        {
        }

        public override void InitUI()
        {
            _division = GetCom<Image>("Division");
            _paragraphSlider = GetCom<Slider>("ParagraphSlider");
            _congratulationText = GetCom<Text>("Congratulation");
            _btnText = GetCom<Text>("BtnText");

            _stars = new List<Image>();
            // The layout must contain images named Star1 to Star5; their order here is the order
            // in which stars light up.
            for (int i = 1; i <= 5; i++)
            {
                Image star = GetCom<Image>("Star" + i);
                _stars.Add(star);
            }
            m_ContinueBtn = GetObj("ContinueBtn");

            // Index 0 is the lit star sprite and index 1 the unlit one, as used by ShowStars.
            starSpr[0] = ResourcesMgr.LoadSprite("Textures/GameEnd/jiesuan_star_a1");
            starSpr[1] = ResourcesMgr.LoadSprite("Textures/GameEnd/jiesuan_star_a2");
        }

        public void ShowDivision(Sprite sp)
        {
            if (sp != null && _division != null)
            {
                _division.sprite = sp;
            }
        }

        public void ShowStars(int starCount)
        {
            for (int i = 0; i < _stars.Count; i++)
            {
                // The first starCount images get the lit sprite, e.g. 3 lights stars one to three
                // and leaves four and five unlit.
                _stars[i].sprite = starCount > i ? starSpr[0] : starSpr[1];
            }
            // Remembered so AddOneStar can count on from the number currently shown.
            m_LastStarCount = starCount;
        }

        public void SetSlider(float value)
        {
            if (_paragraphSlider)
            {
                _paragraphSlider.value = value;
            }
        }

        public void SetCongratulation(int score, DivisionStatus status, string curDivision)
        {
            if (_congratulationText)
            {
                // Messages read "you have reached the highest division", "gained N division
                // points" or "congratulations, promoted to X".
                if (status == DivisionStatus.maxUpgrade)
                {
                    _congratulationText.text = "您已经打到了最高段位";
                }
                else if ((status == DivisionStatus.OnlyGaintScore || status == DivisionStatus.GainScore))
                {
                    _congratulationText.text = string.Format("获得 {0} 段位积分", score);
                }
                else
                {
                    _congratulationText.text = string.Format("恭喜, 提升到{0}", curDivision);
                }
            }
        }

        public void SetBtnStatus(DivisionStatus status)
        {
            // OnlyGaintScore and UpgradeDivision label the button "return to lobby"; other states
            // label it "continue".
            if (status == DivisionStatus.OnlyGaintScore || status == DivisionStatus.UpgradeDivision)
            {
                _btnText.text = "返回大厅";
            }
            else
            {
                _btnText.text = "继续";
            }
        }
        public void ShowContinueBtn(bool isShow)
        {
            if (m_ContinueBtn)
            {
                m_ContinueBtn.SetActive(isShow);
            }
        }
        /// <summary>
        /// Only stores the values; ShowUIAnimation reads them, so this must be called first.
        /// </summary>
        public void SetUIAnimationData(int getStars, float sliderOld, float sliderNew, Sprite spriteNew, ParagraphVo vo, DivisionStatus state)
        {
            m_GetStars = getStars;
            m_SliderOld = sliderOld;
            m_SpriteNew = spriteNew;
            m_SliderNew = sliderNew;
            m_Vo = vo;
            m_State = state;
        }
        public void ShowUIAnimation()
        {
            if (m_GetStars == 0)
            {
                StartCoroutine(SliderAnimation(m_StardInterVal, m_SliderOld, m_SliderNew));
            }
            else
            {
                StartCoroutine(PluralAni(m_GetStars, m_SliderOld, m_SliderNew));
            }
        }
        /// <summary>
        /// Runs count + 1 fills: old value to full, then count - 1 fills from empty to full, then
        /// empty to the end value. For example, count 2 gives old→1, 0→1, 0→new.
        /// </summary>
        IEnumerator PluralAni(int count, float oldValue, float newValue)
        {
            int index = 0;
            while (index <= count)
            {
                if (index == 0)
                {
                    yield return SliderAnimation(m_StardInterVal, oldValue, 1);
                }
                else if (index == count)
                {
                    yield return SliderAnimation(m_StardInterVal, 0, newValue);
                }
                else
                {
                    yield return SliderAnimation(m_StardInterVal, 0, 1);
                }
                index++;
            }
        }
        IEnumerator SliderAnimation(float time, float oldValue, float newVale)
        {
            // Each frame adds the frame's deltaTime, so a full 0-to-1 fill takes about one second;
            // the loop ends once the value passes the target.
            while (oldValue <= newVale)
            {
                oldValue += Time.deltaTime;
                SetSlider(oldValue);
                yield return 0;
            }
            // Every fill that ends at 1 lights one more star.
            if (newVale == 1)
            {
                AddOneStar();
            }
            // A target equal to the stored end value marks the final fill, which updates the
            // message (except at the top division) and shows the continue button.
            if (newVale == m_SliderNew)
            {
                if (m_State != DivisionStatus.maxUpgrade)
                {
                    var upInfo = string.Format("{0}{1}星", m_Vo.config.Paragraph, m_Vo.activeStarCount);
                    SetCongratulation(0, DivisionStatus.UpgradeDivision, upInfo);
                }
                ShowContinueBtn(true);
            }
        }
        void AddOneStar()
        {
            m_LastStarCount++;
            // Past five stars, with a new emblem supplied, the count wraps to one and the emblem
            // changes; e.g. five lit plus one gives one lit star on the new emblem.
            if (m_LastStarCount > 5 && m_SpriteNew)
            {
                m_LastStarCount = 1;
                ShowDivision(m_SpriteNew);
            }
            ShowStars(m_LastStarCount);
        }

    }
}
