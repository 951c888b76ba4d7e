/*
 * Fills and manages the daily sign-in window. The constructor first initialises the view, then
 * wraps each child of RewardItemsRoot as a DailySignInItem slot. It reads the sign-in config table
 * and the user's sign-in day count before filling the slots. Slot i shows config key i+1, counts
 * as owned when i is below the day count, and the last owned slot is marked as the current day.
 * When the window is removed, a pending game-quality prompt flagged in UserProxy is opened once.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using FSDataCenter;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Framework.UI;
using Config;
using Framework.Audio;
namespace FishRun
{
    /// <summary>
    /// 每日签到
    /// </summary>
    public class DailySignInMediator : Mediator
    {
        public new const string NAME = "DailySignInMediator";
        private DailySignInUI _ui;
        private DailySignInConfigTable m_ConfigTable;
        /// <summary>
        /// item列表
        /// </summary>
        private List<DailySignInItem> m_SignInItemList;
        private int m_SignInDays;
        public DailySignInMediator(UIBase viewComponent)
            : base(NAME, viewComponent)
        {
            this._ui = (DailySignInUI)viewComponent;
            // InitUI must precede InitItemList, which reads RewardItemsRoot set up by InitUI.
            _ui.InitUI();
            this._ui.BindButtons(this, new string[] {
                //关闭
                "CloseBtn",
                //点击空白返回
                "MaskImage"
            }, "OnClick");

            InitItemList();

            if (m_ConfigTable == null)
            {
                m_ConfigTable = ConfigManager.Instance.GetDailySignInConfigTable();
            }
            UserProxy userProxy = AppFacade.RetrieveProxy<UserProxy>();
            m_SignInDays = userProxy.SignInDays;
            SetUIData();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitItemList()
        {
            m_SignInItemList = new List<DailySignInItem>();
            // Slot order follows the child order under RewardItemsRoot; a child without the
            // component gets one added.
            for (int i = 0; i < _ui.RewardItemsRoot.transform.childCount; i++)
            {
                DailySignInItem signInItem = _ui.RewardItemsRoot.transform.GetChild(i).GetComponent<DailySignInItem>();
                if (signInItem == null)
                {
                    signInItem = _ui.RewardItemsRoot.transform.GetChild(i).gameObject.AddComponent<DailySignInItem>();

                }
                signInItem.InitUI();
                m_SignInItemList.Add(signInItem);
            }
        }

        /// <summary>
        /// 设置UI数据
        /// </summary>
        private void SetUIData()
        {
            for (int i = 0; i < m_SignInItemList.Count; i++)
            {
                DailySignInConfig config = null;
                // Config keys start at 1, so slot 0 shows day 1. A missing key leaves that slot's
                // content as it was.
                if (m_ConfigTable.Table.TryGetValue(i + 1, out config))
                {
                    m_SignInItemList[i].SetData(config);
                }
                //已拥有
                if (i < m_SignInDays)
                {
                    m_SignInItemList[i].SetHasOwn(true);
                }
                else
                {
                    m_SignInItemList[i].SetHasOwn(false);
                }
                m_SignInItemList[i].SetCurDay(false);
            }
            // Zero days, or more days than slots, leaves no slot marked current.
            if (m_SignInDays > 0 && m_SignInDays - 1 < m_SignInItemList.Count)
            {
                m_SignInItemList[m_SignInDays - 1].SetCurDay(true);
            }

        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="ped"></param>
        private void OnClickCloseBtn(PointerEventData ped)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn, false, true, 1f);

            UIManager.Close<DailySignInUI>();
        }

        /// <summary>
        /// 点击空白处返回
        /// </summary>
        /// <param name="q"></param>
        private void OnClickMaskImage(PointerEventData q)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn, false, true, 1f);

            UIManager.Close<DailySignInUI>();
        }

        public override void HandleNotification(PureMVC.Interfaces.INotification notification)
        {
            base.HandleNotification(notification);
        }
        public override IList<string> ListNotificationInterests()
        {
            return base.ListNotificationInterests();
        }
        public override void OnRemove()
        {
            base.OnRemove();
            this._ui = null;
            m_ConfigTable = null;
            m_SignInItemList.Clear();
            m_SignInItemList = null;
            var userproxy = AppFacade.RetrieveProxy<UserProxy>();
            // The flag is cleared before showing SelectGameQuilityUI, so the prompt opens only
            // once per flag.
            if (userproxy!= null && userproxy.IsOpenGameQulity)
            {
                userproxy.IsOpenGameQulity = false;
                UIManager.Show<SelectGameQuilityUI, SelectGameQuilityMediator>(UILayer.BASE_LAYER);
            }

        }
    }
}
