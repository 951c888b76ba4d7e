/// <summary>
/// The kind of an Ability. No line names a kind, so it has no members.
/// </summary>
public enum AbilityType
{
}
