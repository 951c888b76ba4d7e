/*
 * Plain data holder pairing an AwardConditionType with two integer fields, Schedule and
 * CurrentSchedule.
 */
using AutoGen;

public class UnlockModelCondition
{
    public AwardConditionType ThisConditionType;
    public int Schedule;
    public int CurrentSchedule;
}
