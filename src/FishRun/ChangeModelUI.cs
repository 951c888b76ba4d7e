/*
 * Shows the model picker's detail panel: a 3D preview of the selected fish, its name and
 * description, a random animation loop, the confirm button's state and the unlock progress for
 * locked models. ChangeModelMediator drives it through UpdateInfo, which must follow InitUI.
 * ModelId records which model is shown, so the preview is not rebuilt for the same id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Framework.Network;
using Framework.UI;
using Config;
using Framework.Utils;

namespace FishRun
{
    /// <summary>
    /// 模式选择UI
    /// </summary>
    public class ChangeModelUI : UIBase
    {
        public const string RESOURCE_NAME = "ChangeModelUI";

        public Transform ItemListFather { get; private set; }

        public ToggleGroup ThisToggleGroup { get; private set; }

        private RawImage m_ModelImage;
        private Text m_NameText;
        private Text m_DesText;

        private GameObject UnlockConditionObj;
        private Slider UnlockBar;
        private Text BarText;
        private Text UnlockText;
        //按键变灰？
        private Button m_SelectBtn;
        private Text m_SelectBtnText;
        private Image SelectBtnImage; 

        public RawImage ModelImage
        {
            get
            {
                return m_ModelImage;
            }
        }

        public GameObject ModelPoint;
        public int ModelId { get; private set; }

        private Config.FishConfig fishConfig;

        /// <summary>
        /// Handle of the RandomPlayAnim loop, kept so UpdateInfo can stop it before starting one
        /// for the next model.
        /// </summary>
        private Coroutine m_RandomAnimCoroutine;

        public override void InitUI()
        {
            base.InitUI();
            // The item parent and the toggle group both live on the Content object.
            ItemListFather = GetObj("Content").transform;
            ThisToggleGroup = GetCom<ToggleGroup>("Content");
            m_ModelImage = GetCom<RawImage>("ModelDisplayTexture");
            m_NameText = GetCom<Text>("DisplayName");
            m_DesText = GetCom<Text>("Des");
            ModelPoint = GetObj("ModelPoint");
            UnlockConditionObj = GetObj("UnlockCondition");
            UnlockBar = GetCom<Slider>("UnlockBar");
            UnlockText = GetCom<Text>("UnlockText");
            BarText = GetCom<Text>("BarText");
            m_SelectBtn = GetCom<Button>("ConfirmSelectBtn");
            SelectBtnImage = GetCom<Image>("ConfirmSelectBtn");
            m_SelectBtnText = GetCom<Text>("ConfirmSelectBtnText");
            // -1 marks that nothing is shown yet, so the first real id always differs and builds a
            // preview.
            ModelId = -1;
        }

        /// <summary>
        /// 暂时为鱼类选择动画使用
        /// </summary>
        /// <param name="aniName"></param>
        public void PlayAni(string aniName)
        {
            ShowModelManager.Instance.PlayAni(aniName, ModelPoint.transform);
        }

        private void ShowModel(int modelId)
        {
            // Negative ids and the id already shown are skipped. The comparison works because
            // UpdateInfo calls this before it updates ModelId.
            if (modelId < 0 || modelId == ModelId) return;
            FishConfig fishConfig = ConfigManager.Instance.GetFishConfigByID(modelId);
            ShowModelManager.Instance.ShowModel(modelId, ModelPoint.transform, new Vector3(0, 0, -600f));
        }

        internal void UpdateInfo(int modelId, ChangeModelUIType changeModelDisplayUIType, UnlockModelCondition unlockModelCondition = null)
        {
            ShowModel(modelId); 
            this.ModelId = modelId;
            // Id 0 still reaches ShowModel but gets no text or animation update here; button and
            // unlock state are set for every id.
            if (modelId > 0)
            {
                this.fishConfig = ConfigManager.Instance.GetFishConfigByID(modelId);
                if (this.fishConfig != null)
                {
                    m_NameText.text = this.fishConfig.Name;
                    m_DesText.text = this.fishConfig.Des;
                    if (m_RandomAnimCoroutine != null)
                    {
                        StopCoroutine(m_RandomAnimCoroutine);
                        m_RandomAnimCoroutine = null;
                    }
                    // Unity starts coroutines only on active objects, so a hidden panel gets no
                    // animation loop until a later UpdateInfo runs while it is active.
                    if (this.gameObject.activeInHierarchy)
                    {
                        m_RandomAnimCoroutine = StartCoroutine(RandomPlayAnim());
                    }
                }
            }

            SetBtnState(changeModelDisplayUIType);
            SetUnlockModelCondition(unlockModelCondition);
        }

        /// <summary>
        /// 设置解锁相关的信息
        /// </summary>
        private void SetUnlockModelCondition(UnlockModelCondition unlockModelCondition)
        {
            if (unlockModelCondition == null)
            {
                UnlockConditionObj.SetActive(false);
                return;
            }
            UnlockConditionObj.SetActive(true);
            // Progress ratio: 3 of 7 login days gives about 0.43 on the bar and "3/7" as text. For
            // dailyRace the ratio is computed, but the bar stays hidden.
            float schedule = (float)unlockModelCondition.CurrentSchedule / (float)unlockModelCondition.Schedule;
            // A condition type outside these three leaves the panel visible with whatever texts it
            // last held.
            switch (unlockModelCondition.ThisConditionType)
            {
                case AutoGen.AwardConditionType.login:
                    UnlockText.text = string.Format("解锁条件：连续登陆{0}天", unlockModelCondition.Schedule);
                    UnlockBar.gameObject.SetActive(true);
                    UnlockBar.value = schedule;
                    BarText.text = string.Format("{0}/{1}", unlockModelCondition.CurrentSchedule, unlockModelCondition.Schedule);
                    break;
                case AutoGen.AwardConditionType.game:
                    UnlockText.text = string.Format("解锁条件：完成{0}局对战", unlockModelCondition.Schedule);
                    UnlockBar.gameObject.SetActive(true);
                    UnlockBar.value = schedule;
                    BarText.text = string.Format("{0}/{1}", unlockModelCondition.CurrentSchedule, unlockModelCondition.Schedule);
                    break;
                case AutoGen.AwardConditionType.dailyRace:
                    UnlockText.text = string.Format("解锁条件：每日竞赛获得", unlockModelCondition.Schedule);
                    UnlockBar.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// 设置底部按钮状态
        /// </summary>
        private void SetBtnState(ChangeModelUIType changeModelUIType)
        {
            // Only an owned but unused model gets an enabled button. In-use and locked models both
            // disable it, each with its own label.
            switch (changeModelUIType)
            {
                case ChangeModelUIType.Use:
                    m_SelectBtnText.text = "已选择";
                    SetSelectBtn(false);
                    break;
                case ChangeModelUIType.Open:
                    m_SelectBtnText.text = "选  择";
                    SetSelectBtn(true);
                    break;
                case ChangeModelUIType.Lock:
                    m_SelectBtnText.text = "未解锁";
                    SetSelectBtn(false);
                    break;
            }
        }

        /// <summary>
        /// 设置切换按钮的状态
        /// </summary>
        /// <param name="isActive"></param>
        private void SetSelectBtn(bool isActive)
        {
            SelectBtnImage.sprite = isActive?ResourcesMgr.LoadSprite("Textures/ChangeModel/xuanze_xuanze"):ResourcesMgr.LoadSprite("Textures/ChangeModel/xuanze_jiesuo3");
            // Disabling the component rather than the object keeps the button visible, with the
            // locked sprite and a grey label.
            m_SelectBtn.enabled = isActive;
            var color = isActive?Color.white:Color.gray;
            m_SelectBtnText.color = color;
        }

        /// <summary>
        /// 随机播放动画
        /// </summary>
        /// <returns></returns>
        private IEnumerator RandomPlayAnim()
        {
            // Plays one animation at once, then one every RandomAniInterval seconds, until
            // UpdateInfo stops the loop or the object is deactivated.
            while (true)
            {
                PlayRandomAnim();
                yield return new WaitForSeconds(fishConfig.RandomAniInterval);
            }
        }

        /// <summary>
        /// 播放随机动画
        /// </summary>
        private void PlayRandomAnim()
        {
            // Random.Range with ints excludes the upper bound, so any index in RandomAni can be
            // picked; the list must not be empty.
            string aniName = fishConfig.RandomAni[Random.Range(0, fishConfig.RandomAni.Count)];
            this.PlayAni(aniName);
        }
    }
}
