/// <summary>
/// 模块名   : StateMachine<T>
/// 描述     : 状态机 
/// </summary>
using UnityEngine;

/// <summary>
/// Holds a current, a previous and a global state; every call hands the owner to the state.
/// </summary>
public class StateMachine<T>
{
    T m_owner;
    public StateMachine(T owner)
    {
        m_owner = owner;
        m_currentState = null;
        m_previousState = null;
        m_globalState = null;
    }

    //在FSM类实例化后，保存FSM类的实例，FSMState实例
    public void SetCurrentState(IState<T> s)
    {
        m_currentState = s;
    }
    public IState<T> GetCurrentState()
    {
        return m_currentState;
    }
    public void SetPreviousState(IState<T> s)
    {
        m_previousState = s;
    }
    public IState<T> GetPreviousState()
    {
        return m_previousState;
    }
    public void SetGlobalState(IState<T> s)
    {
        m_globalState = s;
    }
    public IState<T> GetGlobalState()
    {
        return m_globalState;
    }

    //状态机的状态每帧都得更新,驱动AI
    public void Update()
    {
        ////如果存在全局状态，执行它
        if (m_globalState != null)
        {
            // The global state updates before the current state on every tick.
            m_globalState.Update(m_owner);
        }

        if (m_currentState != null)
        {
            m_currentState.Update(m_owner);
        }

    }
	//接收自己的信息， 在其他状态下生成
    public bool HandleMessage(Telegram msg)
    {
        //first see if the current is to handle the msg
        if ((m_currentState != null) && m_currentState.OnMessage(m_owner, msg))
        {
            return true;
        }

        //if not, and if a gobal state has been implemented,send
        //the msg to the gobal state
        if ((m_globalState != null) && m_globalState.OnMessage(m_owner, msg))
        {
            return true;
        }
        return false;
    }
   
    /// <summary>
    /// A null state is logged and ignored. The old state's Exit runs before the new state's Enter,
    /// and the old state becomes the previous one.
    /// </summary>
    public void ChangeState(IState<T> newState)
    {
        if (newState == null)
        {
            Debug.LogError("<StateMachine::ChangeState>:trying to assign null state to current");
            return;
        }
        //keep a record of the sprevious state
        m_previousState = m_currentState;
        //call the exit method of the existing state
        if (m_currentState != null)
        {
            m_currentState.Exit(m_owner);
        }
        //change state to new state
        m_currentState = newState;
        //call the entry method of the new state
        m_currentState.Enter(m_owner);
    }
    /// <summary>
    /// Calling this twice in a row returns to the starting state, since ChangeState records the
    /// state being left.
    /// </summary>
    public void RevertToPreviousState()
    {
        ChangeState(m_previousState);
    }
    public bool IsInState(IState<T> s)
    {
        // States match when Helper.GetClassName gives the same string for both, not by reference.
        if (Helper.GetClassName<IState<T>>(m_currentState) == Helper.GetClassName<IState<T>>(s) ) 
        {
            return true;
        }
        return false;
    }
    public string GetNameOfCurrentState()
    {
        return Helper.GetClassName(m_currentState);
    }
    private IState<T>  m_currentState;
    private IState<T> m_previousState;
    private IState<T> m_globalState;

}
/// <summary>
/// Each hook receives the unit, so one state instance can serve many units while keeping no
/// per-unit data.
/// </summary>
public abstract class StateSingleton<T1,T2> : Singleton<T1> where T1 : class//T1 state  T2 对应的控件，结构，实体
{
    protected StateSingleton() 
    {
    }
    public virtual void Enter(T2 unit)
    {
    }

    public virtual void Update(T2 unit)
    {
      
    }

    public virtual void Exit(T2 unit)
    {

    }

    /// <summary>
    /// Returning false lets HandleMessage try the global state next.
    /// </summary>
    public virtual bool OnMessage(T2 unit, Telegram msg)
    {
        return false;
    }

}
