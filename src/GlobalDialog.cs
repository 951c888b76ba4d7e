/// <summary>
/// Row ids of GameGlobalConfig.txt read by the cheese and trap systems through GetTime and
/// GameGlobalSplitInfo (each row is a list with one value per game phase). The ids follow the
/// table's grouping: 2xx cheese (203 is the cheese show time), 3xx spike traps.
/// </summary>
public enum GlobalDialog
{
    奶酪总数 = 201,       // cheese total on the map
    奶酪刷新时间 = 202,   // cheese respawn time
    地刺A数量 = 301,      // spike A count
    地刺B数量 = 302,      // spike B count
    地刺C数量 = 303,      // spike C count
    地刺恢复时间 = 304,   // spike restore time
    地刺被捕食时间 = 305, // time a spike stays eaten
}
