/// <summary>
/// 模块名   : FSMBlackBoard
/// 描述     : 状态机黑板：用来存数可能会用到的数据，方便沟通
/// </summary>
public abstract class FSMBlackBoard
{
    /// <summary>
    /// The protected constructor means only subclasses can be created.
    /// </summary>
    protected FSMBlackBoard()
    {
    }
}
