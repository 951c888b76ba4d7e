/*
 * Builds the division result screen after a match. It reads the current division score and the
 * award from UserProxy, looks up the division rows before and after the award, and from the two
 * decides the status, stars gained and slider start and end points. These go to LocalParagraphUI
 * for immediate display and, through SetUIAnimationData, for a later animation, and the new total
 * is written back to UserProxy. The Continue button asks the server for room data again, and the
 * resulting battle notifications switch to the lobby or the room scene.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using Config;
using AutoGen;
using KnowledgeGame;
using System.Collections;
using UnityEngine.UI;
using Framework.Utils;
using Framework.Network;
using UnityEngine.EventSystems;
using Assets.Scripts.Conf;

namespace FishRun
{
    public class LocalParagraphMediator : Mediator
    {
        public new const string NAME = "LocalParagraphMediator";

        private LocalParagraphUI _ui;

        private DivisionStatus _status;

        private ParagraphVo _curVo;

        private int _addScore = 0;

        private List<ParagraphStarItem> itemList = new List<ParagraphStarItem>();
        private float xDuration = 150f;
        private float yDuration = 50f;

        public LocalParagraphMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _ui = viewComponent as LocalParagraphUI;
            _ui.InitUI();
            _ui.BindButtons(this, new string[] { "ContinueBtn" }, "OnClick");
            InitParagraph();
        }

        private void InitParagraph()
        {
            UserProxy userProxy = AppFacade.RetrieveProxy<UserProxy>();
            BattleProxy battleProxy = AppFacade.RetrieveProxy<BattleProxy>();
            int addScore = userProxy.CurParaAwardScore;
            int finalScore = userProxy.PlayerParagraphScore + addScore;

            // Both lookups happen before the new total is stored at the end, so the first one
            // still sees the score from before the award.
            ParagraphVo startSocreInfo = userProxy.GetParagraphVo(userProxy.PlayerParagraphScore);

            ParagraphVo secondScoreInfo = userProxy.GetParagraphVo(finalScore);

            _ui.ShowContinueBtn(false);
            // A player already at the top division gets a full five stars, and an animation from 0
            // to 0.999 that gains no stars.
            if (startSocreInfo != null && startSocreInfo.isMaxLevel)
            {
                _status = DivisionStatus.maxUpgrade;
                var upInfo = string.Format("{0}{1}星", secondScoreInfo.config.Paragraph, secondScoreInfo.activeStarCount);
                _ui.SetCongratulation(addScore, _status, upInfo);
                _ui.ShowDivision(ResourcesMgr.GetDivisionSprite(userProxy.PlayerParagraphScore, false));
                _ui.ShowStars(5);
                _ui.SetUIAnimationData(0, 0, 0.999f, null, startSocreInfo, _status);
            }
            else if (startSocreInfo != null && secondScoreInfo != null)
            {
                _ui.ShowDivision(ResourcesMgr.GetDivisionSprite(userProxy.PlayerParagraphScore, false));
                _ui.ShowStars(startSocreInfo.activeStarCount);
                // Slider position before the award, e.g. min 100, max 200, score 150 gives 0.5.
                var processOld = ((float)(startSocreInfo.score - startSocreInfo.min)) / (startSocreInfo.max - startSocreInfo.min);
                _ui.SetSlider(processOld);

                // The top division has no next range, so its end point is fixed at 0.999.
                var processNew = secondScoreInfo.isMaxLevel ? 0.999f : ((float)(secondScoreInfo.score - secondScoreInfo.min)) / (secondScoreInfo.max - secondScoreInfo.min);
                int maxStar = 0;
                if (startSocreInfo.config.Id == secondScoreInfo.config.Id)
                {
                    maxStar = secondScoreInfo.activeStarCount - startSocreInfo.activeStarCount;
                    // _status is still its initial value here; Shelter becomes OnlyGaintScore, and
                    // any other value is kept.
                    _status = _status == DivisionStatus.Shelter ? DivisionStatus.OnlyGaintScore : _status;
                }
                else if (startSocreInfo.config.Id > secondScoreInfo.config.Id)
                {
                    // A lower division after gaining score is only logged as a star-upgrade
                    // problem; maxStar stays 0.
                    Debug.LogWarning("升星有问题！");
                }
                else
                {
                    // Stars left to fill in the old division plus stars reached in the new one
                    // (five for the top division), e.g. 3 of 5 lit before and 2 lit after gives 2
                    // + 2 = 4.
                    maxStar = (startSocreInfo.starMaxCount - startSocreInfo.activeStarCount) + (secondScoreInfo.isMaxLevel ? 5 : secondScoreInfo.activeStarCount);
                    _status = secondScoreInfo.isMaxLevel ? DivisionStatus.maxUpgrade : DivisionStatus.UpgradeDivision;
                }

                // Reaching the top division overrides the status chosen above.
                if (secondScoreInfo.isMaxLevel)
                {
                    _status = DivisionStatus.maxUpgrade;
                }
                var upInfo = string.Format("{0}{1}星", secondScoreInfo.config.Paragraph, secondScoreInfo.activeStarCount);
                _ui.SetCongratulation(addScore, _status, upInfo);
                _ui.SetUIAnimationData(maxStar, processOld, processNew, ResourcesMgr.GetDivisionSprite(finalScore, false), secondScoreInfo, _status);
            }
            // Runs in every branch, so the score is saved even when neither division row was found
            // and nothing was shown.
            userProxy.PlayerParagraphScore = finalScore;
        }

        private void OnClickContinueBtn(PointerEventData data)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            // The server's reply is expected to arrive as one of the two battle notifications
            // below, which pick the next scene.
            CSReacquireRoomData msg = new CSReacquireRoomData();
            NetworkManager.Instance.SendMsgToServer(msg);
        }

        #region Notification
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
                "Battle.BattleIntoLobby",
                "Battle.BattleIntoRoom"
            };
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == "Battle.BattleIntoLobby")
            {
                Main.ChangeScene<MainScene>();
            }
            else if (notification.Name == "Battle.BattleIntoRoom")
            {
                Main.ChangeScene<RoomScene>();
            }
        }
        #endregion

    }
}
