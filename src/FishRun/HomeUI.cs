/*
 * Holds the home screen's widgets and the routines HomeMediator calls on them: rank slider and
 * division display, player name, tip text and the current fish model. InitUI must run first,
 * because the other methods work on the components it looks up by name; several of them skip a
 * missing component instead of failing. Showing a model starts a coroutine that keeps playing
 * random animations, and Update refreshes a countdown label.
 */
using Assets.Scripts.Conf;
using Config;
using Entitas;
using Framework.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FishRun
{
    public class HomeUI : UIBase
    {
        public new const string RESOURCE_NAME = "HomeUI";

        private GameObject _matching;
        private GameObject _playerPartial;
        private GameObject _touristPartial;
        private GameObject _rigisterBtn;
        private GameObject _rankBtn;
        private Text _touristName;
        private Text LevelText;
        private Image HeadIcon;
        private Image RankIconImage;
        private Text RankDesText;
        private Text _paragraName;
        private Image _paragraphSlider;
        private DelayHide _delayHide;
        private Image _divisionImg;
        private Text _divisionScore;
        private Text m_DailyCompetitionTimerText;
        private RawImage m_PlayerPhoto;
        private FishConfig m_FishConfig;
        private Transform m_ModelRoot;
        private Coroutine m_RandomAnimCoroutine;

        public HomeUI() : base()
        {
        }

        public override void InitUI()
        {
            _matching = GetObj("Matching");
            // The matching indicator starts hidden as soon as it is found.
            SetMatching(false);
            _playerPartial = GetObj("PlayerPartial");
            _touristPartial = GetObj("TouristPartial");
            _touristName = GetCom<Text>("TouristName");
            _paragraName = GetCom<Text>("paragraphName");
            HeadIcon = GetCom<Image>("Head");
            RankIconImage = GetCom<Image>("RankIconImage");
            RankDesText = GetCom<Text>("RankDesText");
            LevelText = GetCom<Text>("PlayerLvText");
            _paragraphSlider = GetCom<Image>("ParagraphSlider");
            _delayHide = GetCom<DelayHide>("Tips");
            _rigisterBtn = GetObj("RigisterBtn");
            _rankBtn = GetObj("RankBtn");
            _divisionImg = GetCom<Image>("DivisionImg");
            _divisionScore = GetCom<Text>("DivisionScore");
            m_DailyCompetitionTimerText = this.GetCom<Text>("DailyCompetitionTimerText");
            m_PlayerPhoto = GetCom<RawImage>("PlayerPhoto");
            m_ModelRoot = GetCom<Transform>("ModelRoot");

        }

        public void ShowTips(string text)
        {
            if (_delayHide)
            {
                _delayHide.Hide = false;
                _delayHide.TextContent = text;
            }
        }

        public void SetMatching(bool visable)
        {
            if(_matching != null)
            {
                _matching.SetActive(visable);
            }
        }

        public void UpdateRank(UserProxy userProxy)
        {
            int score = userProxy.PlayerParagraphScore;
            ParagraphVo vo = userProxy.GetParagraphVo(score);
            // The division sprite depends only on the score, so it is set even when no paragraph
            // row matches.
            SetDivisionImage(ResourcesMgr.GetDivisionSprite(score, true));
            // A score that no paragraph row covers leaves the slider, icon and text as they were.
            if(vo != null)
            {
                SetParagraph(vo.min, vo.max, score);
                RankIconImage.sprite = ResourcesMgr.LoadSprite("Textures/Paragraph/" + vo.config.Icon_mini);
                // Shows the paragraph name followed by the active star count and the "星" (star)
                // character.
                RankDesText.text = string.Format("{0}{1}星",vo.config.Paragraph, vo.activeStarCount);
            }
        }

        public void SetParagraph(int min, int max, int value)
        {
            if (_paragraphSlider)
            {
                // Fill is the score's share of the current range, e.g. min 100, max 200, value 150
                // gives 0.5; a value at min gives 0, which the clamp raises to 0.05.
                var v = ((float)(value - min)) / (max - min);
                v = Mathf.Clamp(v, 0.05f, 1);
                _paragraphSlider.fillAmount = v;
            }
            if (_divisionScore)
            {
                // Shows progress within the range, e.g. min 100, max 200, value 150 gives
                // "50/100".
                _divisionScore.text = string.Format("{0}/{1}", (value - min), (max - min));
            }
        }

        public void SetDivisionImage(Sprite sp)
        {
            if(sp == null|| _divisionImg == null)
            {
                return;
            }
            _divisionImg.sprite = sp;
        }

        /// <summary>
        /// Reads the saved login type, defaulting to TouristLogin when none is stored; Enum.Parse
        /// throws if the stored text is not a LoginType name.
        /// </summary>
        public LoginType SetPartial()
        {
            var value = PlayerPrefs.GetString("LoginTypeKey");
            if (string.IsNullOrEmpty(value))
            {
                value = LoginType.TouristLogin.ToString();
            }
            LoginType type = (LoginType)Enum.Parse(typeof(LoginType), value);
            return type;
        }

        internal void SetPlayerName(string name)
        {
            if(_paragraName)
            {
                _paragraName.text = name;
            }
        }

        internal void SetPlayerID(int id)
        {
            if (_paragraName)
            {
                // D6 pads to six digits, e.g. 42 shows as "ID: 000042", in the same label as the
                // player name.
                _paragraName.text = string.Format("ID: {0:D6}", id);
            }
        }

        public void ShowCurModel(int id)
        {
            m_FishConfig = Singleton<ConfigManager>.Instance.GetFishConfigByID(id);

            HeadIcon.sprite = ResourcesMgr.LoadSprite(m_FishConfig.Icon);
            // Stopping the previous loop keeps only one animation coroutine running per shown
            // model.
            if (m_RandomAnimCoroutine != null)
            {
                StopCoroutine(m_RandomAnimCoroutine);
            }
            m_RandomAnimCoroutine = StartCoroutine(RandomPlayAnim());
        }

        /// <summary>
        /// Runs until stopped: plays one random animation, then waits RandomAniInterval seconds
        /// from the current fish config.
        /// </summary>
        IEnumerator RandomPlayAnim()
        {
            while (true)
            {
                PlayRandomAnim();
                yield return new WaitForSeconds(m_FishConfig.RandomAniInterval);
            }
        }

        void PlayRandomAnim()
        {
            // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
            // Count - 1.
            string aniName = m_FishConfig.RandomAni[UnityEngine.Random.Range(0, m_FishConfig.RandomAni.Count)];
            PlayAni(aniName);
        }

        void PlayAni(string aniName)
        {
            Singleton<ShowModelManager>.Instance.PlayAni(aniName, m_ModelRoot);
        }
        /// <summary>
        /// Last seconds value written to the label, so the text is only rewritten when it changes.
        /// </summary>
        int lastTemp;
        void Update()
        {
            // Checked every tenth frame. The label shows time left until the next 22:00 local
            // time, e.g. 13:20:45 gives 08:39:15 and 23:10:30 gives 22:49:30.
            if(Time.frameCount % 10 == 0)
            {
                DateTime nowTime = DateTime.Now;
                int nowHour = 0;
                int nowMinute = 0;
                int nowSecond = 0;
                if (nowTime.Hour < 22)
                {
                    nowHour = 22 - nowTime.Hour - 1;
                }
                else
                {
                    nowHour = 24 - nowTime.Hour + 22 - 1;
                }
                nowMinute = 60 - nowTime.Minute - 1;
                nowSecond = 60 - nowTime.Second;
                if (lastTemp != nowSecond)
                {
                    lastTemp = nowSecond;
                    m_DailyCompetitionTimerText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", nowHour, nowMinute, nowSecond);
                }
            }
        }
    }
}
