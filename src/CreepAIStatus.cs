/// <summary>
/// State of a creep's AI (CreepAISystem): Normal goes after its target; Brownian wanders slowly,
/// recovering energy, until it has enough to run again.
/// </summary>
public enum CreepAIStatus
{
    Normal = 0,
    Brownian = 1,
}
