/// <summary>
/// 模块名   : FSMState
/// 描述     : 有限状态机的状态基类
/// </summary>
namespace FSM
{
    public abstract class FSMState
    {
        public int type;
        /// <summary>
        /// The machine enters this state only after more than lazyTime updates since the last
        /// switch.
        /// </summary>
        public int lazyTime;
        protected FSMMachineBase m_parent;
        public FSMState(int type, FSMMachineBase parent)
        {
            this.type = type;
            m_parent = parent;
            lazyTime = 0;
        }

        public virtual void Init()
        {
        }

        public virtual void Enter()
        {
        }

        public virtual void Exit()
        {
        }

        public virtual void Update()
        {
        }

        /// <summary>
        /// Returns the type id to move to; its own type or an unregistered id keeps the current
        /// state.
        /// </summary>
        public abstract int CheckTransitions(int t);
    }
}
