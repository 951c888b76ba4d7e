namespace FishRun
{
    /// <summary>
    /// Kind of tutorial step, parsed by name from NewBieConfig.Target; each value has one
    /// INewbieTask.
    /// </summary>
    public enum NewBieEnum
    {
        ShowDialogue,
        ShowNewDialogue,
        ShowBtn,
        MaskBtn,
        ShowTips,
        Shield,
        Target,
        CreateObj,
    }
}
