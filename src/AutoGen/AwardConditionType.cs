namespace AutoGen
{
    /// <summary>
    /// What a reward is earned by (AwardConfig.ConditionType, cast from its int): days logged in,
    /// games played, or a daily race rank. The table counts from 1.
    /// </summary>
    public enum AwardConditionType
    {
        login = 1,
        game = 2,
        dailyRace = 3,
    }
}
