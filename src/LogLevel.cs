/// <summary>
/// Severity of a LogData record. No line names a severity, so it has no members.
/// </summary>
public enum LogLevel
{
}
