/*
 类名 ： FSMStateCreator
 描述 ： 按名称创建有限状态机的状态
* */

using FSM;

public class FSMStateCreator : Singleton<FSMStateCreator>
{
    public static FSMState CreateFSMState(string stateName, int type, FSMMachineBase parent)
    {
        // Appends "State" to the name and calls that type's (int, FSMMachineBase) constructor; a
        // type that GetType cannot find makes CreateInstance throw.
        string className = stateName + "State";
        System.Type tp = System.Type.GetType(className);
        FSMState state = System.Activator.CreateInstance(tp, type, parent) as FSMState;
        return state;
    }
}
