using Framework;
using Framework.Network;
using Framework.Queue;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AutoGen;
using UnityEngine.EventSystems;
using PureMVC.Interfaces;

namespace FishRun
{
    /// <summary>
    /// Runs the battle HUD. The constructor prepares the view, binds five buttons, loads the score
    /// list and local player id from BattleProxy, and hooks the joystick to InputController. It
    /// also reads map and player config "1" to set the mana displays. The axe and turbo handlers
    /// act only for a living, controllable local character with enough mana, then issue BattleInput
    /// casts and BI events. HandleNotification dispatches on the names returned by
    /// ListNotificationInterests. Death of the local player ends the game and shows a
    /// restart-or-quit alert; the mediator also handles Room.ExitRoomSuccess by changing to
    /// MainScene.
    /// </summary>
    public class BattleMediator : PureMVC.Patterns.Mediator
    {
        public new const string NAME = "BattleMediator";

        private BattleUI _ui;
        private int _playerId;
        /// <summary>
        /// Assigned once in the constructor from map config "1"; its TurboConsumeMana seeds the
        /// speed-button mana label.
        /// </summary>
        private readonly MapStruct _mapStruct;

        private DPlayerStruct playerStruct;

        int _playerLevel = 1;
        /// <summary>
        /// This class only sets the flag to false when an axe is cast. It is public, so it must be
        /// set back to true from outside before the axe can be used again.
        /// </summary>
        public bool CanClickAxeBtn = true;

        public BattleMediator(UIBase viewComponent) : base(NAME, viewComponent)
        {
            _ui = (BattleUI)viewComponent;
            _ui.InitUI();
            _ui.BindButtons(this, new string[] { "SpeedBg", "ResumeBtn", "AxeBtn", "Continue", "Quit" }, "OnClick");
            // This runs before any notification arrives, so _playerId is set before
            // PlayerAliveStatus compares against it.
            InitScoreList();
            RigisterJoyStickHandler();
            _mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");
            playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
            _ui.InitPVEStatus(GameConsts.playMode == PlayMode.PVE);
            _ui.SetSpeedMana(_mapStruct.TurboConsumeMana);
            // The countdown starts at 0 and is then driven by Battle.TimeChange notifications.
            _ui.SetGameCountDown(0,false);
            _ui.SetPlayerMana(playerStruct.priEnergy,playerStruct.maxEnergy);
            _ui.ShowAxe(false);
        }

        public override void OnRemove()
        {
            // Resetting the id means a later PlayerAliveStatus body cannot match the local player
            // through this mediator.
            _playerId = 0;
            _ui.Clear();
        }

        void InitScoreList()
        {
            BattleProxy proxy = AppFacade.RetrieveProxy<BattleProxy>();
            _ui.UpdateScore(proxy.SortPlayers);
            // The player count is shown only in PVP, matching the PVP check in the
            // PlayerCountChange branch.
            if (GameConsts.playMode == PlayMode.PVP)
            {
                _ui.SetPlayerCount(proxy.SortPlayers.Count);
            }
            _playerId = proxy.LocalPlayerId;
        }

        void RigisterJoyStickHandler()
        {
            _ui.RigisterJoyStickHandler(SingletonMono<InputController>.Instance.OnJoystickMoveStart,
            SingletonMono<InputController>.Instance.OnJoystickMoveEnd,
            SingletonMono<InputController>.Instance.OnJoystickMove);
        }

        void UnRigisterJoyStickHandler()
        {
            _ui.UnRigisterJoyStickHandler();
        }

        private void OnClickResumeBtn(PointerEventData e)
        {
            // Pausing pauses the local server, shows the pause panel and pauses music;
            // OnClickContinue undoes the same three steps.
            Singleton<NetworkManager>.Instance.PauseLocalServer(true);
            _ui.ShowDeadObj(true);
            MonoSingleton<AudioManager>.instance.PauseMusic(true);
            AppFacade.DManager.DBIManager.DoAction(GameDefine.BI.PauseBtn, new Dictionary<string, object>());
        }

        void OnClickContinue(PointerEventData e)
        {
            _ui.ShowDeadObj(false);
            Singleton<NetworkManager>.Instance.PauseLocalServer(false);
            MonoSingleton<AudioManager>.instance.PauseMusic(false);
            AppFacade.DManager.DBIManager.DoAction(GameDefine.BI.ResumeBtn, new Dictionary<string, object>());
        }

        void OnClickQuit(PointerEventData e)
        {
            Application.Quit();
        }

        private void OnClickAxeBtn(PointerEventData e)
        {
            // Blocks repeated axe casts until CanClickAxeBtn is reset from outside.
            if(!CanClickAxeBtn)
            {
                return;
            }
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            GameEntity player = Contexts.sharedInstance.game.localPlayer.value;
            // The cast requires a local player that has a controlled character that is not dead;
            // in any other case the click only plays the sound.
            if (player != null && player.hasControlledCharacter && !player.controlledCharacter.value.isDead)
            {
                var ch = player.controlledCharacter.value;
                if (ch.isLostControl)
                {
                    return;
                }
                DPlayerStruct playerStruct = AppFacade.DManager.DDataTableManager.GetPlayerStructByID("1");
             
                // Player config "1" is re-read on each click. Mana below axeTriggerMana shows a
                // tip and leaves CanClickAxeBtn true, so the player can try again.
                if (ch.mana.value < playerStruct.axeTriggerMana)
                {
                    UIManager.ShowTips("玩家能量不足");
                    return;
                }
                // The flag is cleared before the cast, so a second click during the same cast
                // returns early.
                CanClickAxeBtn = false;
                Singleton<BattleInput>.Instance.CastAxe();
                MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_playeraxeattack,true);
                AppFacade.DManager.DBIManager.DoAction(GameDefine.BI.ClickAxeBtn, new Dictionary<string, object>());
            }   
        }

        private void OnClickSpeedBg(PointerEventData e)
        {
            MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_ClickBtn);
            GameEntity player = Contexts.sharedInstance.game.localPlayer.value;
            if (player != null && player.hasControlledCharacter && !player.controlledCharacter.value.isDead)
            {
                var ch = player.controlledCharacter.value;
                if (ch.isLostControl)
                {
                    return;
                }
                MapStruct _mapStruct = AppFacade.DManager.DDataTableManager.GetMapStructByID("1");

                // Turbo is gated by the map's TurboMana, while the label shows the value set from
                // TurboConsumeMana or Battle_TURBO_MANA.
                if (ch.mana.value < _mapStruct.TurboMana)
                {
                    UIManager.ShowTips("玩家能量不足");
                    return;
                }
                Singleton<BattleInput>.Instance.CastTurbo(Vector3.zero);
                MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.CharaterAudio_Speed,true, true, 0.55f);

                AppFacade.DManager.DBIManager.DoAction(GameDefine.BI.ClickTurboBtn, new Dictionary<string, object>());
            }
        }

        /// <summary>
        /// PureMVC delivers only these names to HandleNotification, so each new branch below also
        /// needs its name added here.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
                {
               "Battle.ResourceLoadedSuccess",
               "Battle.ManaChange",
               "Battle.ScoreChange",
               "Battle.TimeChange",
               "Battle.UpdateScore",
               "Battle.BattleEnded",
               "Battle.PlayerAliveStatus",
               "Battle.Stopjoystic",
               "Battle_TurboFillAmount_Change",
               "Room.ExitRoomSuccess",
               "Battle.PlayerCountChange",
               "Battle.AttackCD",
               "Battle_Show_Axe",
               "Battle_Add_Buff",
               "Battle_Change_Buff",
               "Battle_TURBO_MANA",
               "Battle_Change_Axe_Color",
            };
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == "Battle.ResourceLoadedSuccess")
            {
                SingletonMono<GameController>.Instance.StartGame();
            }
            else if (notification.Name == "Battle.ScoreChange")
            {
                BattleProxy proxy = AppFacade.RetrieveProxy<BattleProxy>();
                _ui.UpdateScore(proxy.SortPlayers);
            }
            else if (notification.Name == "Battle.ManaChange")
            {
                // The body must be a boxed float. Changes with magnitude below 1 are ignored. For
                // example, -3.7 triggers the blood shake and adds a HUD value of -3 because the
                // int cast truncates toward zero, while 0.6 does nothing.
                float mana = (float)notification.Body;
                if(Mathf.Abs(mana) < 1)
                {
                    return;
                }
                if (mana < 0)
                {
                    _ui.ShowBloodShake();
                }
                _ui.AddHUD((int)mana);
            }
            else if (notification.Name == "Battle.BattleEnded")
            {
                _ui.StopBloodShake();
                UnRigisterJoyStickHandler();
                
                UIManager.Close<EmojiUI>();
                UIManager.Show<GameEndRankUI,GameEndRankMediator>(UILayer.BASE_LAYER,true);
            }
            else if (notification.Name == "Battle.PlayerAliveStatus")
            {
                PlayerAliveVO vo = notification.Body as PlayerAliveVO;
                // Only status for the local player's id is handled; status for other players is
                // ignored.
                if (vo.playerId == _playerId)
                {
                    // Speed effects are turned off on both death and revival.
                    _ui.PlayerSpeedEffects(false);
                    _ui.ShowDead(!vo.isAlive);
                    if(vo.isAlive)
                    {
                        MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.CharaterAudio_Resurgence);

                    }
                    else
                    {
                        MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.CharaterAudio_Dead);
                    }

                    if (!vo.isAlive)
                    {
                        // The game state is set to GameOver before GameController.GameOver runs.
                        Contexts.sharedInstance.status.ReplaceGameState(GameState.GameOver);
                        SingletonMono<GameController>.Instance.GameOver();

                        BattleProxy _battleProxy = AppFacade.RetrieveProxy<BattleProxy>();
                        int score = _battleProxy.GetPVEScore();
                        if (Contexts.sharedInstance.game.localPlayer.value.hasControlledCharacter)
                        {
                            // The final score is the PVE score plus the character's mana,
                            // truncated. For example, a PVE score of 120 and mana of 37.8 report
                            // 157.
                            score += (int)Contexts.sharedInstance.game.localPlayer.value.controlledCharacter.value.mana.value;
                        }
                        Dictionary<string, object> dict = new Dictionary<string, object>();
                        dict.Add(GameDefine.BI.FinishScore, score.ToString());
                        AppFacade.DManager.DBIManager.DoAction(GameDefine.BI.FinishScore, dict);
                        AlertBox box = new AlertBox();
                        MonoSingleton<AudioManager>.instance.PlayEffect(AudioEnum.Common_systemwin);

                        // In the two-button alert, true (restart) resets the PVE score, sends
                        // CSExitRoom and logs the restart. False (quit) calls Application.Quit.
                        box.Alert(string.Empty, "游戏结束! 本局积分: "+ score, (bool b) => {
                            if (b)
                            {
                                _battleProxy.ResetPVEScore();
                                Singleton<NetworkManager>.Instance.SendMsgToServer(new AutoGen.CSExitRoom());
                                AppFacade.DManager.DBIManager.DoAction(GameDefine.BI.RestartBtn, new Dictionary<string, object>());
                            }
                            else
                            {
                                Application.Quit();
                                AppFacade.DManager.DBIManager.DoAction(GameDefine.BI.QuitBtn, new Dictionary<string, object>());
                            }
                           
                        }, "重新开始", "退出游戏");

                        Dictionary<string, object> dict1 = new Dictionary<string, object>();
                        // The round time is logged right after the alert opens, without waiting
                        // for the player's choice.
                        dict1.Add(GameDefine.BI.RoundTime, _ui.GetRoundTime());
                        AppFacade.DManager.DBIManager.DoAction(GameDefine.BI.RoundTime,dict1);
                    }
                
                }
            }
            else if (notification.Name == "Battle.TimeChange")
            {
                // These branches unbox the body directly, so the sender must post the exact value
                // type (int here, float for the fill amounts); any other type throws
                // InvalidCastException.
                int time = (int)notification.Body;
                _ui.SetGameCountDown(time,false);
            }
            else if (notification.Name == "Battle.UpdateScore")
            {
                int score = (int)notification.Body;
                _ui.UpdateScoreText(score);

            }
            else if(notification.Name == "Battle_Change_Axe_Color")
            {
                bool isChange = (bool)notification.Body;
                _ui.ChangeAxeColor(isChange);
            }
            else if("Battle.Stopjoystic" == notification.Name)
            {
                _ui.StopJoystic();
            }
            else if (notification.Name == "Battle_TurboFillAmount_Change")
            {
                float filla = (float)notification.Body;
                _ui.SpeedCD(filla);
            }
            else if (notification.Name == "Battle.AttackCD")
            {
                float filla = (float)notification.Body;
                _ui.AxeCD(filla);
            }

            else if (notification.Name == "Room.ExitRoomSuccess")
            {

                Main.ChangeScene<MainScene>();

            }
            else if (notification.Name == "Battle.PlayerCountChange")
            {
                // As at start-up, the count is applied only in PVP.
                if (GameConsts.playMode == PlayMode.PVP)
                {
                    int score = (int)notification.Body;
                    _ui.SetPlayerCount(score);
                }
            }
           else if ("Battle_Show_Axe" == notification.Name)
            {
                bool show = (bool) notification.Body;
                _ui.ShowAxe(show);
            }
            else if ("Battle_Add_Buff" == notification.Name)
            {
                BuffType type = (BuffType)notification.Body;
                _ui.AddBuff(type);

            }
            else if ("Battle_Change_Buff" == notification.Name)
            {
                BuffVo vo = (BuffVo)notification.Body;
                _ui.SetBuffFillAmount(vo.buffType,vo.value);

            }
            else if ("Battle_TURBO_MANA" == notification.Name)
            {
                float mana = (float)notification.Body;
                _ui.SetSpeedMana(mana);

            }
        }
    }
}
