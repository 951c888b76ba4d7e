/// <summary>
/// Spike trap kind, column 2 of TrapConfig.txt; each kind has its own set of spawn points and its
/// own count per phase (GlobalDialog).
/// </summary>
public enum TrapEnum
{
    A,
    B,
    C,
}
