/*
 * Advances battle time one second at a time against TimeService.BattleTime and drives a periodic
 * score update. Each Execute first runs CalculateScore, which picks a score interval from six
 * config values by elapsed seconds. It then counts a timer down by the fixed step. Once BattleTime
 * is a second past the stored seconds, it adds a second, lowers the status game time by one, plays
 * a clock sound each minute and reports the remaining time until that reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Entitas;
using FishRun;
using LockStep;

public sealed class TimeSystem : IExecuteSystem
{
    readonly Contexts _contexts;
    readonly StatusContext _status;
    readonly TimeService _timeService;
    /// <summary>
    /// Total battle length in seconds, read from global config 823.
    /// </summary>
    private int _gameTime;
    /// <summary>
    /// Starts at 0 and becomes -1 once the remaining time has been reported as zero, which ends all
    /// further reports.
    /// </summary>
    private int _timeOffset;

    /// <summary>
    /// Seconds between score updates for six time bands. Each config value is inverted, so a value
    /// of 2 gives 0.5.
    /// </summary>
    private List<float> _updateList;
    /// <summary>
    /// Keeps 1 until more than one second has elapsed.
    /// </summary>
    private float _updateTime = 1f;
    private BattleProxy _battleProxy;

    public TimeSystem(Contexts contexts, Services services)
    {
        _contexts = contexts;
        _status = contexts.status;
        _timeService = services.TimeService;
        _gameTime = Convert.ToInt32(AppFacade.DManager.DDataTableManager.GetGameGlobalConfig(823).param0);

        _updateList = new List<float>();
        _updateList.Add(1 / Convert.ToSingle(AppFacade.DManager.DDataTableManager.GetGameGlobalConfig(824).param0, CultureInfo.InvariantCulture));
        _updateList.Add(1 / Convert.ToSingle(AppFacade.DManager.DDataTableManager.GetGameGlobalConfig(825).param0, CultureInfo.InvariantCulture));
        _updateList.Add(1 / Convert.ToSingle(AppFacade.DManager.DDataTableManager.GetGameGlobalConfig(826).param0, CultureInfo.InvariantCulture));
        _updateList.Add(1 / Convert.ToSingle(AppFacade.DManager.DDataTableManager.GetGameGlobalConfig(827).param0, CultureInfo.InvariantCulture));
        _updateList.Add(1 / Convert.ToSingle(AppFacade.DManager.DDataTableManager.GetGameGlobalConfig(828).param0, CultureInfo.InvariantCulture));
        _updateList.Add(1 / Convert.ToSingle(AppFacade.DManager.DDataTableManager.GetGameGlobalConfig(829).param0, CultureInfo.InvariantCulture));

        // The proxy is fetched once and its PVE score is reset when the system is built.
        _battleProxy = AppFacade.RetrieveProxy<BattleProxy>();
        _battleProxy.ResetPVEScore();
    }

    public void Execute()
    {
        CalculateScore();
        // At most one second is added per call, so if BattleTime jumps ahead several seconds, the
        // count catches up over the following calls.
        if (_timeService.BattleTime - _contexts.status.battleTimeInSecond.value >= 1.0)
        {
            //游戏时间
            int chec = _contexts.status.battleTimeInSecond.value % 60;
            if (chec == 0)
            {
                AudioManager.instance.PlayEffect(AudioEnum.Common_systemclock, false, true, 1f);
            }
            _status.ReplaceBattleTimeInSecond(_contexts.status.battleTimeInSecond.value + 1);
            _status.ReplaceGameTime(_status.gameTime.value - 1);
            if (_timeOffset != -1)
            {
                BattleProxy nBattleProxy = AppFacade.RetrieveProxy<BattleProxy>();
                // Remaining time is the configured length minus elapsed seconds: with a length of
                // 300 and 299 elapsed, it is 1.
                _timeOffset = _gameTime - _contexts.status.battleTimeInSecond.value;
                // At or past the end, the remaining time is clamped to 0 and the local player is
                // reported as no longer alive.
                if (_timeOffset <= 0)
                {
                    _timeOffset = 0;

                    var alive = new PlayerAliveVO();
                    alive.playerId = nBattleProxy.LocalPlayerId;
                    alive.isAlive = false;
                    AppFacade.SendNotification("Battle.PlayerAliveStatus", alive);
                }
                AppFacade.SendNotification("Battle.TimeChange", _timeOffset);


                // The zero report has just been sent, and -1 stops any later time or alive
                // notices.
                if (_timeOffset == 0)
                {
                    _timeOffset = -1;
                }
            }
        }
    }
    private void CalculateScore()
    {
        // The bands are tested from the top, so the highest one wins. 61 to 120 seconds uses the
        // second interval and anything over 300 uses the sixth.
        if (_contexts.status.battleTimeInSecond.value > 300)
        {
            _updateTime = _updateList[5];
        }
        else if (_contexts.status.battleTimeInSecond.value > 240)
        {
            _updateTime = _updateList[4];
        }
        else if (_contexts.status.battleTimeInSecond.value > 180)
        {
            _updateTime = _updateList[3];
        }
        else if (_contexts.status.battleTimeInSecond.value > 120)
        {
            _updateTime = _updateList[2];
        }
        else if (_contexts.status.battleTimeInSecond.value > 60)
        {
            _updateTime = _updateList[1];
        }
        else if(_contexts.status.battleTimeInSecond.value > 1)
        {
            _updateTime = _updateList[0];
        }

        // On reaching zero the timer reloads the current interval and sends one score update. With
        // an interval of 0.5 and a step of 0.05, an update goes out every 10 calls.
        if (_updateTime != -1 && _timer >= 0)
        {
            _timer -= LockStepConst.fixedTime;

            if (_timer <= 0)
            {
                _timer = _updateTime;
                AppFacade.SendNotification("Battle.UpdateScore", _battleProxy.PVEUpdateScore(1));
            }
        }
    }

    /// <summary>
    /// Starts at one second, so the first score update waits for one second of summed fixed steps.
    /// </summary>
    private float _timer = 1f;
}
