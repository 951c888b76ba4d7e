/// <summary>
/// A state of StateMachine&lt;T&gt;. Every hook receives the owner, so one state object can serve many
/// owners (see StateSingleton).
/// </summary>
public interface IState<T>
{
    void Enter(T owner);

    void Update(T owner);

    void Exit(T owner);

    /// <summary>True when the state handled the message; otherwise the global state gets it.</summary>
    bool OnMessage(T owner, Telegram msg);
}
