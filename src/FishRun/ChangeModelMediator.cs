/*
 * Runs the fish model picker. The mediator builds one selectable item per fish config entry and
 * uses the user proxy to classify each model as in use, owned or locked. It then passes the chosen
 * model to ChangeModelUI together with its unlock condition. Selecting an item, whether through
 * its toggle or the initial state, calls ShowSelectModel. Confirming a different model sends
 * CSModifyModel and closes the window, and the server's answer comes back as a ChangeModel
 * notification that refreshes the display and notifies the home screen.
 */
using AutoGen;
using Config;
using Framework.Network;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChangeModelScrollRect : ScrollRect
{
    public System.Action<PointerEventData> OnDragEndHandel;
    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        if (OnDragEndHandel != null)
        {
            OnDragEndHandel.Invoke(eventData);
        }
    }
    /// <summary>
    /// Items are 350 units apart and index 1 sits at x 0, so index 3 puts the content at x -700.
    /// StopMovement drops any leftover inertia so the jump holds.
    /// </summary>
    public void ShowItemByIndex(int index)
    {
        float perWidth = -350;
        float width = (index - 1) * perWidth;
        content.localPosition = new Vector3(width, content.localPosition.y, content.localPosition.z);
        StopMovement();
    }
}
namespace FishRun
{
    public class ChangeModelItemUI : UIBase
    {
        public const string RESOURCE_NAME = "ChangeModelItemUI";

        public GameObject LockIcon { get; private set; }
        public Image NameBG { get; private set; }
        public Image HeadIcon { get; private set; }
        public Toggle ThisToggle { get; private set; }
        public int FishConfigId { get; private set; }

        private Text m_NameText;

        public SafeAction<int> SelectOneItem;

        public override void InitUI()
        {
            base.InitUI();

            LockIcon = GetObj("Lock");
            NameBG = GetCom<Image>("NameBG");
            m_NameText = GetCom<Text>("NameText");
            ThisToggle = GetCom<Toggle>("Toggle");
            HeadIcon = GetCom<Image>("HeadIcon");

            ThisToggle.onValueChanged.AddListener(OnToggleValueChange);
        }

        /// <summary>
        /// Only a selection reports the id upward. Both cases restyle the item: full colour with
        /// the selected sprite, or grey with the unselected one.
        /// </summary>
        private void OnToggleValueChange(bool isSelect)
        {
            if (isSelect)
            {
                SelectOneItem.SafeInvoke(FishConfigId);
            }

            HeadIcon.color = isSelect ? Color.white : Color.gray;
            NameBG.sprite = isSelect ? ResourcesMgr.LoadSprite("Textures/ChangeModel/xuanze_xuanzhong1"): ResourcesMgr.LoadSprite("Textures/ChangeModel/xuanze_weixuanzhong1");
        }

        /// <summary>
        /// Stores the callback that OnToggleValueChange invokes with this item's FishConfigId. The
        /// head icon is greyed and the lock icon shown only for the Lock type.
        /// </summary>
        internal void UpdateInfo(FishConfig oneConfig, ChangeModelUIType changeModelUIType, System.Action<int> selectThis)
        {
            SelectOneItem = (SafeAction<int>)selectThis;
            FishConfigId = oneConfig.Id;
            m_NameText.text = oneConfig.Name;
            HeadIcon.sprite = ResourcesMgr.LoadSprite(oneConfig.Icon);
            UIUtil.SetGray(HeadIcon, changeModelUIType == ChangeModelUIType.Lock);
            LockIcon.SetActive(changeModelUIType == ChangeModelUIType.Lock);
        }
    }

    public class ChangeModelMediator : Mediator
    {
        public new const string NAME = "ChangeModelMediator";

        private ChangeModelUI _ui;
        private List<ChangeModelItemUI> m_ItemList;

        /// <summary>
        /// The UI must be initialised before its buttons are bound and its items built, and
        /// m_ItemList must exist before InitItems adds to it. The two button names match the
        /// OnClick handlers below.
        /// </summary>
        public ChangeModelMediator(UIBase viewComponent) : base(NAME,viewComponent)
        {
            _ui = (ChangeModelUI)viewComponent;
            _ui.InitUI();
            _ui.BindButtons(this, new string[] { "ConfirmSelectBtn", "CloseBtn" });
            m_ItemList = new List<ChangeModelItemUI>();
            InitItems();
        }

        /// <summary>
        /// Destroys every item built by InitItems and drops the list.
        /// </summary>
        public override void OnRemove()
        {
            base.OnRemove();
            for (int i = 0; i < m_ItemList.Count; i++)
            {
                UnityEngine.Object.Destroy(m_ItemList[i].gameObject);
            }
            m_ItemList = null;
            
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
                NotificationType.ChangeModel_Success,
                NotificationType.ChangeModel_Failed
            };
        }

        /// <summary>
        /// A success notification carries the new model id as an int in its body; a failure
        /// notification is received but ignored.
        /// </summary>
        public override void HandleNotification(PureMVC.Interfaces.INotification notification)
        {
            if (notification.Name == NotificationType.ChangeModel_Success)
            {
                int changeModelId = (int)notification.Body;
                ShowSelectModel(changeModelId);
                AppFacade.SendNotification(NotificationType.HomeUI_OnChangeModel);
            }
            else if (notification.Name == NotificationType.ChangeModel_Failed)
            {
            }
        }

        /// <summary>
        /// Items follow the order of the fish config table and are keyed by config.Key. After the
        /// group is cleared, the in-use model's toggle is switched on, which also calls
        /// ShowSelectModel through OnToggleValueChange. The closing ShowSelectModel call shows the
        /// current model even when no item matched it.
        /// </summary>
        private void InitItems()
        {
            _ui.gameObject.SetActive(true);
            FishConfigTable configs = Singleton<ConfigManager>.Instance.TryGetConfig<FishConfigTable>();
            ChangeModelItemUI canUseItemUI = null;
            foreach (var config in configs.Table)
            {
                ChangeModelItemUI itemUI = UIManager.Create<ChangeModelItemUI>();
                if (itemUI)
                {
                    itemUI.InitUI();
                    itemUI.ThisToggle.group = _ui.ThisToggleGroup;
                    itemUI.transform.SetParent(_ui.ItemListFather, false);
                    m_ItemList.Add(itemUI);
                    ChangeModelUIType modelState = GetChangeModelDisplayUITypeById(config.Key);
                    itemUI.UpdateInfo(config.Value, modelState, ShowSelectModel);
                    if(modelState == ChangeModelUIType.Use)
                    {
                        canUseItemUI = itemUI;
                    }
                }
            }
            if(canUseItemUI != null)
            {
                _ui.ThisToggleGroup.SetAllTogglesOff();
                canUseItemUI.ThisToggle.isOn = true;
            }

            UserProxy userProxy = AppFacade.RetrieveProxy<UserProxy>();
            ShowSelectModel(userProxy.ModelId);
        }

        /// <summary>
        /// Choosing the model already in use only closes the window. Otherwise the request goes to
        /// the server and the window closes at once; the display is updated only when a
        /// ChangeModel_Success notification arrives.
        /// </summary>
        void OnClickConfirmSelectBtn(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            
            UserProxy userProxy = AppFacade.RetrieveProxy<UserProxy>();
            if (userProxy.ModelId == _ui.ModelId)
            {
                OnClickCloseBtn(null);
                return;
            }

            CSModifyModel model = new CSModifyModel();
            model.ModelId = _ui.ModelId;
            NetworkManager.Instance.SendMsgToServer(model);
            UIManager.Close<ChangeModelUI>();
        }

        void OnClickCloseBtn(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            UIManager.Close<ChangeModelUI>();
        }

        /// <summary>
        /// Only a locked model carries an unlock condition. In-use and owned models pass none, so
        /// ChangeModelUI hides its unlock panel.
        /// </summary>
        private void ShowSelectModel(int modelId)
        {
            ChangeModelUIType type = GetChangeModelDisplayUITypeById(modelId);
            if(type == ChangeModelUIType.Lock)
            {
                UnlockModelCondition condition = GetUnlockModelCondition(modelId);
                _ui.UpdateInfo(modelId, type, condition);
            }
            else
            {
                _ui.UpdateInfo(modelId, type);
            }            
        }

        /// <summary>
        /// 获取解锁条件
        /// </summary>
        private UnlockModelCondition GetUnlockModelCondition(int modelID)
        {
            // Looks first in the award table, then in the daily-rank award table, for a skin award
            // (AwardType 2) with this id; the first match wins. An award entry supplies its own
            // condition type, target and current progress. A daily-rank entry always gives
            // dailyRace with the rank as target and no progress. With no match in either table the
            // result is null.
            UnlockModelCondition condition = null;
            AwardConfigTable awardConfigs = Singleton<ConfigManager>.Instance.TryGetConfig<AwardConfigTable>();
            foreach (var config in awardConfigs.Table)
            {
                if(config.Value.AwardType == 2)//奖励类型为皮肤
                {
                    if(config.Value.AwardId == modelID)
                    {
                        condition = new UnlockModelCondition();
                        condition.ThisConditionType = (AwardConditionType)config.Value.ConditionType;
                        condition.Schedule = config.Value.ConditionValue;
                        condition.CurrentSchedule = GetCurrentSchedule(condition.ThisConditionType);
                        return condition;
                    }
                }
            }

            //没有找到在签到开出的卡里找
            DailyRankAwardConfigTable signAwardConfigs = Singleton<ConfigManager>.Instance.TryGetConfig<DailyRankAwardConfigTable>();
            foreach (var config in signAwardConfigs.Table)
            {
                if (config.Value.AwardType == 2)//奖励类型为皮肤
                {
                    if (config.Value.AwardId == modelID)
                    {
                        condition = new UnlockModelCondition();
                        condition.ThisConditionType = AwardConditionType.dailyRace;
                        condition.Schedule = config.Value.Rank;
                        return condition;
                    }
                }
            }
            return condition;
        }

        /// <summary>
        /// Only login and game conditions have tracked progress, as login days and games played;
        /// every other type counts as 0.
        /// </summary>
        private int GetCurrentSchedule(AwardConditionType awardConditionType)
        {
            UserProxy userProxy = AppFacade.RetrieveProxy<UserProxy>();
            switch (awardConditionType)
            {             
                case AwardConditionType.login:
                    return userProxy.LoginDays;                   
                case AwardConditionType.game:
                    return userProxy.GameCount;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// 根据ID判读应该显示的类型
        /// </summary>
        private ChangeModelUIType GetChangeModelDisplayUITypeById(int modelID)
        {
            // Checks in order: in use, then owned in CardList, then locked. The current model
            // counts as in use even if CardList lacks it, and a null CardList makes every other
            // model locked.
            UserProxy userProxy = AppFacade.RetrieveProxy<UserProxy>();
            if (modelID == userProxy.ModelId)
                return ChangeModelUIType.Use;

            if (userProxy.CardList != null && userProxy.CardList.Contains(modelID))
                return ChangeModelUIType.Open;

            return ChangeModelUIType.Lock;
        }
    }
}
