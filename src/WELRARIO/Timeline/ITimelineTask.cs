namespace WELRARIO.Timeline
{
    /// <summary>
    /// A clock of timed actions that TimelineManager advances every frame.
    /// </summary>
    public interface ITimelineTask
    {
        /// <summary>Advances the clock by t seconds and runs what has come due.</summary>
        void Update(float t);
    }
}
