namespace FishRun
{
    /// <summary>
    /// One kind of tutorial step. NewBieController creates one instance of every implementation by
    /// reflection (through its parameterless constructor) and picks the one whose type matches a
    /// NewBieConfig row's Target.
    /// </summary>
    public interface INewbieTask
    {
        /// <summary>The step being run, set by Execute.</summary>
        Config.NewBieConfig Config { get; }

        /// <summary>The NewBieConfig Target this task handles.</summary>
        NewBieEnum type { get; }

        void Execute(Config.NewBieConfig config);

        /// <summary>Undoes what Execute showed; called before the next step starts.</summary>
        void Exit();
    }
}
