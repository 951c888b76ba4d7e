namespace FishRun
{
    /// <summary>
    /// What a CreateObj tutorial step spawns, parsed by name from NewBieConfig.Condition.
    /// </summary>
    public enum CreateObjEnum
    {
        Star,
        LittlePlayer,
        LargerPlayer,
        Item,
    }
}
