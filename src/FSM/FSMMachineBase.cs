/// <summary>
/// 模块名   : FSMMachineBase
/// 描述     : 有限状态机的基类
/// </summary>
using System.Collections.Generic;

namespace FSM
{
    public abstract class FSMMachineBase
    {
        /// <summary>
        /// Registered states keyed by their type id; AddState throws on a second state with the
        /// same type.
        /// </summary>
        private Dictionary<int, FSMState> m_stateMap;  //状态的集合       
        private FSMState m_defaultState;      //默认状态未初始化   
        private FSMState m_currentState;      //当前状态
        private FSMState m_goalState;         //目标状态
        private int m_goalID;                 //目标状态枚举ID
        /// <summary>
        /// Set by ChangeState and kept until the current state's own CheckTransitions returns the
        /// requested id, so the override is reapplied on every update until then.
        /// </summary>
        private bool m_changeByOutSide = false;//外部强制性改变状态，一般在进入死亡状态
        private int m_changeType = 0;     //外部想要改变的状态
        /// <summary>
        /// Counts updates since the last switch; a switch to a goal state needs this to exceed that
        /// state's lazyTime.
        /// </summary>
        private int m_lazy = 0;          //默认每次切换状态 延迟一帧
        public FSMController controller;

        public FSMMachineBase(FSMController parent)
        {
            controller = parent;
            m_stateMap = new Dictionary<int, FSMState>();
            // Runs the subclass override before the subclass constructor body, so LoadStates must
            // not depend on fields that body sets.
            LoadStates();
        }

        protected abstract void LoadStates();

        public FSMState CurrentState
        {
            get
            {
                return m_currentState;
            }
        }

        public virtual void UpdateMachine(int t)
        {
            if (m_stateMap.Count == 0) return;

            // The default state is entered lazily on the first update; with none set, the machine
            // does nothing.
            if (m_currentState == null)
            {
                if (m_defaultState != null)
                {
                    m_currentState = m_defaultState;
                    m_currentState.Enter();
                }
                else
                {
                    return;
                }
            }
            int currentType = m_currentState.type;
            m_goalID = m_currentState.CheckTransitions(0);
            if (m_changeByOutSide)
            {
                if (m_goalID != m_changeType)
                {
                    m_goalID = m_changeType;
                }
                else
                {
                    m_changeType = 0;
                    m_changeByOutSide = false;
                }
            }

            if (m_goalID != currentType && CanTransitionState(m_goalID))
            {
                // Example: with lazyTime 0, m_lazy must be at least 1, so no switch happens on the
                // very first update; after a switch it is reset to 0 and incremented once, so the
                // next update may switch again.
                if (m_lazy > m_stateMap[m_goalID].lazyTime)
                {
                    m_goalState = m_stateMap[m_goalID];

                    m_currentState.Exit();
                    m_currentState = m_goalState;
                    m_currentState.Enter();

                    m_lazy = 0;
                }
            }
            m_currentState.Update();
            m_lazy++;
        }
        public void AddState(FSMState state)
        {
            m_stateMap.Add(state.type, state);
        }

        public void ChangeState(int type)
        {
            m_changeType = type;
            m_changeByOutSide = true;
        }

        public void SetDefaultState(FSMState state)
        {
            m_defaultState = state;
        }

        public void SetGoalID(int state)
        {
            m_goalID = state;
        }

        public bool CanTransitionState(int goal)
        {
            return m_stateMap.ContainsKey(goal);
        }

        public virtual void Reset()
        {
        }
    }
}
