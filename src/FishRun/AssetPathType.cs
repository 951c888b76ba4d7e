namespace FishRun
{
    /// <summary>
    /// Kind of battle asset; AssetManager maps each to its folder under Resources/Prefabs.
    /// </summary>
    public enum AssetPathType
    {
        Asset,
        Creep,
        Item,
        Weapon,
        Star,
    }
}
