/// <summary>
/// Stage of SeasonManager's two-stage timer; None while it is not running.
/// </summary>
public enum SeasonEnum
{
    None,
    Stage1,
    Stage2,
}
