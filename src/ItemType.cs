namespace Config
{
    /// <summary>
    /// Kind of pick-up item, column 4 of ItemConfig.txt (parsed by name). The detection systems
    /// turn each into its buff or effect.
    /// </summary>
    public enum ItemType
    {
        SpeedUp,
        SuperCheese,
        NoAxe,
        Shield,
        Firebrand,
        AOEAxe,
    }
}
