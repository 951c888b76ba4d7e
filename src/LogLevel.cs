/// <summary>
/// Severity of a LogData record, lowest first.
/// </summary>
public enum LogLevel
{
    Log,
    Warning,
    Error,
    Exception,
}
