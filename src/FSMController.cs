/*
类名 ： FSMController
描述 ： 有限状态机的 【Controller】
*/
using FSM;

public class FSMController
{
    private FSMMachineBase m_machine;
    private BaseGameEntity m_unit;

    public FSMMachineBase Machine
    {
        get
        {
            return m_machine;
        }
    }
    public void UpdatePerceptions(int t)
    {
        m_machine.UpdateMachine(t);
    }
    public void InitMachine(string name)
    {
        // Resolves "FSMMachine" plus the name, e.g. "Soldier" gives FSMMachineSoldier, and calls
        // its constructor that takes this controller; an unknown name makes GetType return null
        // and CreateInstance throw.
        string clasName = "FSMMachine" + name;
        System.Type tp =  System.Type.GetType(clasName);
        m_machine = System.Activator.CreateInstance(tp,this) as FSMMachineBase;
    }
    //得到当前状态
    public int GetState()
    {
        // Returns 0 before a machine exists or before its first update has entered the default
        // state.
        if (m_machine != null && m_machine.CurrentState != null)
            return m_machine.CurrentState.type;
        return 0;
    }
    public FSMController Init(BaseGameEntity unit, string name)
    {
        m_unit = unit;       
        InitMachine(name);

        return this;
    }
    public void Update()
    {
        UpdatePerceptions(1);
    }
}
