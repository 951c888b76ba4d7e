namespace Framework
{
    /// <summary>
    /// Fixed ids of the tutorial.
    /// </summary>
    public class NewBieDefine
    {
        /// <summary>
        /// NewBieConfig row ids where a tutorial chain starts.
        /// </summary>
        public class TaskID
        {
            /// <summary>The first step of the newbie battle (NewBieScene).</summary>
            public const int Init1 = 1;
        }
    }
}
