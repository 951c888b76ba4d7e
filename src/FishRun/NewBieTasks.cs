/*
 * Implements the step kinds the tutorial controller dispatches to; each reports its NewBieEnum
 * through type so the controller can index it. Most tasks store the step config and send an
 * AppFacade notification for the UI to show something, and Exit sends the matching hide
 * notification. Some steps advance at once by calling MoveToNextNewBieStep from inside Execute, so
 * the controller re-enters while its own Execute call is still running; others wait for a timer or
 * a reported game event. Condition names an enum member, and Params holds numbers read per step
 * kind.
 */
using System;
using UnityEngine;

namespace FishRun
{
    /// <summary>
    /// Shows a dialog and hides the battle UI buttons while it is up; Exit hides the dialog and
    /// shows the buttons again.
    /// </summary>
    public class NewbieDialogTask : INewbieTask
    {
        private Config.NewBieConfig _config;

        public Config.NewBieConfig Config
        {
            get
            {
                return _config;
            }
        }

        public NewBieEnum type
        {
            get
            {
                return NewBieEnum.ShowDialogue;
            }
        }

        public void Execute(Config.NewBieConfig config)
        {
            if (config == null)
            {
                return;
            }
            _config = config;
            AppFacade.SendNotification("NewBie.ShowDialog", Config);

            AppFacade.SendNotification("NewBie.SHowBattleUIBtn", false);
        }

        public void Exit()
        {
            AppFacade.SendNotification("NewBie.HideDialog");
            AppFacade.SendNotification("NewBie.SHowBattleUIBtn", true);
        }
    }

    /// <summary>
    /// Follows the same pattern as the dialog task but uses the ShowNewDialog notification and
    /// leaves the battle buttons alone.
    /// </summary>
    public class NewbieNewDialogTask : INewbieTask
    {
        private Config.NewBieConfig _config;

        public Config.NewBieConfig Config
        {
            get
            {
                return _config;
            }
        }

        public NewBieEnum type
        {
            get
            {
                return NewBieEnum.ShowNewDialogue;
            }
        }

        public void Execute(Config.NewBieConfig config)
        {
            if (config == null)
            {
                return;
            }
            _config = config;
            AppFacade.SendNotification("NewBie.ShowNewDialog", Config);
        }

        public void Exit()
        {
            AppFacade.SendNotification("NewBie.HidenewDialog");
        }
    }

    /// <summary>
    /// Sends the step's Condition string to the UI and then advances at once, so this step never
    /// waits for input and Exit has nothing to undo.
    /// </summary>
    public class NewBieShowBtnTask : INewbieTask
    {
        private Config.NewBieConfig _config;

        public Config.NewBieConfig Config
        {
            get
            {
                return _config;
            }
        }

        public NewBieEnum type
        {
            get
            {
                return NewBieEnum.ShowBtn;
            }
        }

        public void Execute(Config.NewBieConfig config)
        {
            if (config == null)
            {
                return;
            }
            _config = config;
            AppFacade.SendNotification("NewBie.ShowBtn", Config.Condition);

            // The controller calls Exit on this task and executes the next step before this
            // Execute returns.
            Singleton<NewBieController>.Instance.MoveToNextNewBieStep();
        }

        public void Exit()
        {
        }
    }

    /// <summary>
    /// Passes the whole config to the mask UI; Execute does not advance, so the step stays active
    /// until another call moves on, and Exit hides the mask.
    /// </summary>
    public class NewBieMaskBtn : INewbieTask
    {
        private Config.NewBieConfig _config;

        public Config.NewBieConfig Config
        {
            get
            {
                return _config;
            }
        }

        public NewBieEnum type
        {
            get
            {
                return NewBieEnum.MaskBtn;
            }
        }

        public void Execute(Config.NewBieConfig config)
        {
            if (config == null)
            {
                return;
            }
            _config = config;
            AppFacade.SendNotification("NewBie.MaskBtn", Config);
        }

        public void Exit()
        {
            AppFacade.SendNotification("NewBie.HideMask");
        }
    }

    /// <summary>
    /// Same show and hide pattern, used for tips.
    /// </summary>
    public class NewBieShowTips : INewbieTask
    {
        private Config.NewBieConfig _config;

        public Config.NewBieConfig Config
        {
            get
            {
                return _config;
            }
        }

        public NewBieEnum type
        {
            get
            {
                return NewBieEnum.ShowTips;
            }
        }

        public void Execute(Config.NewBieConfig config)
        {
            if (config == null)
            {
                return;
            }
            _config = config;
            AppFacade.SendNotification("NewBie.ShowTips", Config);
        }

        public void Exit()
        {
            AppFacade.SendNotification("NewBie.HideTips");
        }
    }

    /// <summary>
    /// Raises the shield, queues its removal under the step id in Params[0], and advances at once,
    /// so the shield stays up until the controller enters that step. If Params[0] names the very
    /// next step, the shield is hidden straight away, because MoveToNextNewBieStep runs that id's
    /// callbacks before executing the step.
    /// </summary>
    public class NewBieShowShieldLayer : INewbieTask
    {
        private Config.NewBieConfig _config;

        public Config.NewBieConfig Config
        {
            get
            {
                return _config;
            }
        }

        public NewBieEnum type
        {
            get
            {
                return NewBieEnum.Shield;
            }
        }

        public void Execute(Config.NewBieConfig config)
        {
            if (config == null)
            {
                return;
            }
            _config = config;
            AppFacade.SendNotification("NewBie.ShowShield");

            // Queued before advancing, because the advance itself runs the callbacks for the step
            // it enters.
            Singleton<NewBieController>.Instance.AddDelayTask(_config.Params[0], () =>
            {
                AppFacade.SendNotification("NewBie.HideShield");
            });
            Singleton<NewBieController>.Instance.MoveToNextNewBieStep();
        }

        public void Exit()
        {
        }
    }

    /// <summary>
    /// Waits for a gameplay goal named by Condition. Execute publishes the goal and CompleteTarget
    /// on the controller, and CompleteTarget advances along NextId[0] when the matching event
    /// arrives with a qualifying value.
    /// </summary>
    public class NewBieTargetTask : INewbieTask
    {
        private Config.NewBieConfig _config;

        public Config.NewBieConfig Config
        {
            get
            {
                return _config;
            }
        }

        public NewBieEnum type
        {
            get
            {
                return NewBieEnum.Target;
            }
        }

        private NewBieTarget _target;
        public NewBieTarget Target
        {
            get
            {
                return _target;
            }
        }

        /// <summary>
        /// Ignores events for any other goal. param is unboxed as int: for Upgrade it is the new
        /// level, and only a level above 1 advances; for EatOther, Bited and Escape any nonzero
        /// value advances. No other goal advances from here.
        /// </summary>
        public void CompleteTarget(NewBieTarget target, object param)
        {
            if (target != _target)
            {
                return;
            }
            if (target == NewBieTarget.Upgrade)
            {
                int level = (int)param;
                if (level > 1)
                {
                    Singleton<NewBieController>.Instance.MoveToNextNewBieStep(_config.NextId[0]);
                }
            }
            else if (target == NewBieTarget.EatOther)
            {
                int isComplete = (int)param;
                if (isComplete != 0)
                {
                    Singleton<NewBieController>.Instance.MoveToNextNewBieStep(_config.NextId[0]);
                }
            }
            else if (target == NewBieTarget.Bited)
            {
                int isComplete = (int)param;
                if (isComplete != 0)
                {
                    Singleton<NewBieController>.Instance.MoveToNextNewBieStep(_config.NextId[0]);
                }
            }
            else if (target == NewBieTarget.Escape)
            {
                int isComplete = (int)param;
                if (isComplete != 0)
                {
                    Singleton<NewBieController>.Instance.MoveToNextNewBieStep(_config.NextId[0]);
                }
            }
        }

        /// <summary>
        /// Handle of the Upgrade fallback timer, passed to TimeTaskManager.RemoveTimer on Exit.
        /// </summary>
        uint _timerhandle;
        public void Execute(Config.NewBieConfig config)
        {
            if (config == null)
            {
                return;
            }
            _config = config;

            // Condition must be an exact NewBieTarget member name.
            _target = (NewBieTarget)Enum.Parse(typeof(NewBieTarget), config.Condition);
            Singleton<NewBieController>.Instance.Target = _target;
            Singleton<NewBieController>.Instance.TargetCompleteCallback = CompleteTarget;

            switch (_target)
            {

                // If the controlled character is already above level 1, the step moves straight to
                // NextId[0]; otherwise DealUpgrade starts a fallback timer while CompleteTarget
                // waits for a level-up.
                case NewBieTarget.Upgrade:

                    GameEntity player = null;
                    if (Contexts.sharedInstance.game.localPlayer.value.hasControlledCharacter)
                    {
                        player = Contexts.sharedInstance.game.localPlayer.value.controlledCharacter.value;
                    }
                    if (player != null && player.level.value > 1)
                    {
                        Singleton<NewBieController>.Instance.MoveToNextNewBieStep(_config.NextId[0]);
                    }
                    else
                    {
                        DealUpgrade();
                    }
                    break;
                // These goals do nothing here and only wait for CompleteTarget.
                case NewBieTarget.EatOther:
                    break;
                case NewBieTarget.Bited:
                    break;
                case NewBieTarget.Escape:
                    break;
                // Turns on the night cycle, using Params in milliseconds as the per-phase
                // durations, and advances at once.
                case NewBieTarget.ShowNight:
                    Singleton<NewBieController>.Instance.StartNight = true;
                    Singleton<NewBieController>.Instance.SetNewbieNightTime(config.Params);
                    Singleton<NewBieController>.Instance.MoveToNextNewBieStep(_config.NextId[0]);
                    break;
                // A positive Params[0] opens a free-play window: NewbieGameTime becomes the
                // current battle time plus Params[0], so 60 at battle time 120 gives 180, and
                // progress becomes freeStep. Otherwise the tutorial ends now: completion is sent,
                // the main scene is loaded, and progress is reset to already.
                case NewBieTarget.ShowEnd:
                    int value = _config.Params[0];
                    if (value > 0)
                    {
                        Singleton<NewBieController>.Instance.NewbieGameTime = _config.Params[0] + Singleton<Services>.Instance.TimeService.BattleTime;
                        Singleton<NewBieController>.Instance.SetNewbieFreeStep();
                    }
                    else
                    {
                        Singleton<NewBieController>.Instance.SendCompleteNewbie();
                        Main.ChangeScene<MainScene>();
                        Singleton<NewBieController>.Instance.InitNewBieTask(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Clears the goal and callback on the controller so later events are no longer routed to
        /// this task.
        /// </summary>
        public void Exit()
        {
            Singleton<NewBieController>.Instance.Target = NewBieTarget.None;
            Singleton<NewBieController>.Instance.TargetCompleteCallback = null;
            TimeTaskManager.RemoveTimer(_timerhandle);
        }

        /// <summary>
        /// Starts a timer with Params[0] as its first argument. When it fires, the step advances
        /// along NextId[1] if the step defines a second branch, or else along NextId[0] through the
        /// default id of 0.
        /// </summary>
        private void DealUpgrade()
        {
            /// 固定时间完成
            int time = _config.Params[0];
            _timerhandle = TimeTaskManager.AddTimer((uint)time, 0, () =>
            {
                if (_config.NextId.Count > 1)
                {
                    Singleton<NewBieController>.Instance.MoveToNextNewBieStep(_config.NextId[1]);
                }
                else
                {
                    Singleton<NewBieController>.Instance.MoveToNextNewBieStep();
                }

            });
        }
    }

    /// <summary>
    /// Spawns scripted entities of the kind named by Condition around the local player or at
    /// respawn positions, then advances when a short timer fires.
    /// </summary>
    public class NewBiCreateObjTask : INewbieTask
    {
        private Config.NewBieConfig _config;

        public Config.NewBieConfig Config
        {
            get
            {
                return _config;
            }
        }

        public NewBieEnum type
        {
            get
            {
                return NewBieEnum.CreateObj;
            }
        }

        private CreateObjEnum _target;
        public void Execute(Config.NewBieConfig config)
        {
            if (config == null)
            {
                return;
            }
            _config = config;

            Contexts contexts = Contexts.sharedInstance;
            Services services = Singleton<Services>.Instance;
            GameContext game = contexts.game;
            GameEntity player = game.localPlayer.value;
            GameEntity playerEntity = null;
            if (player.hasControlledCharacter)
            {
                playerEntity = player.controlledCharacter.value;
            }
            _target = (CreateObjEnum)Enum.Parse(typeof(CreateObjEnum), config.Condition);
            switch (_target)
            {
                // Star spawns nothing and does not advance.
                case CreateObjEnum.Star:
                    break;

                // Spawns one entity 10 units to the player's right, then advances from a timer
                // whose first argument is 100.
                case CreateObjEnum.LittlePlayer:
                    {
                        BattleProxy battleProxy = AppFacade.RetrieveProxy<BattleProxy>();
                        battleProxy.CreatePlayer(1, playerEntity.position.value + Vector3.right * 10, 900, 100, -1, "小叽萌");
                        TimeTaskManager.AddTimer(100, 0, () =>
                        {
                            Singleton<NewBieController>.Instance.MoveToNextNewBieStep();
                        });
                    }
                    break;
                // Spawns one entity 15 units to the player's left; if it controls a character that
                // has a move direction, that character is pointed right, toward the player. The
                // timer argument here is 10.
                case CreateObjEnum.LargerPlayer:
                    {
                        BattleProxy battleProxy = AppFacade.RetrieveProxy<BattleProxy>();
                        GameEntity go = battleProxy.CreatePlayer(5, playerEntity.position.value + Vector3.right * -15, 899, 101, -1, "萌大鱼");
                        if (go.hasControlledCharacter)
                        {
                            GameEntity playerEnt = go.controlledCharacter.value;
                            if (playerEnt.hasMoveDir)
                            {
                                playerEnt.ReplaceMoveDir(Vector3.right);
                            }
                        }

                        TimeTaskManager.AddTimer(10, 0, () =>
                        {
                            Singleton<NewBieController>.Instance.MoveToNextNewBieStep();
                        });
                    }
                    break;
                // Spawns four entities at positions from CreatorService, with the third and fourth
                // arguments stepping by index: 890, 889, 888, 887 and 110, 111, 112, 113.
                case CreateObjEnum.Item:
                    int count = game.worldConfig.value.starUpdateNum;

                    BattleProxy battleProxy2 = AppFacade.RetrieveProxy<BattleProxy>();
                    int selectCount = 4;
                    for (int i = 0; i < selectCount; i++)
                    {
                        battleProxy2.CreatePlayer(2, services.CreatorService.GetPlayerRespawnPos(), 890 - i, 110 + i, 1);
                    }
                    TimeTaskManager.AddTimer(100, 0, () =>
                    {
                        Singleton<NewBieController>.Instance.MoveToNextNewBieStep();
                    });
                    break;
            }

        }

        public void Exit()
        {
        }
    }
}
