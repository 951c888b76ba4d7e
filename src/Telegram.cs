/*
 信息(消息)类

 * */


public class Telegram
{
    //消息的发送者
    public int sender;
    //消息的接收者
    public int receiver;
    //信息定义的养明， 如 休息，开门等
    public int msg;
    //信息接受者何时接收信息
    //如果每秒更新需要携带的信息
    public float dispatchTime;
    public object extraInfo;

    /// <summary>
    /// All fields start at -1 to mark them as unset.
    /// </summary>
    public Telegram() { dispatchTime = -1; sender = -1; receiver = -1; msg = -1; }

    public Telegram(float time, int sender, int receiver, int msg, object info = null)
    {
        // Immediate sends pass 0 here; MessageDispatcher sets an absolute time afterwards, but
        // only for delayed ones.
        this.dispatchTime = time;
        this.sender = sender;
        this.receiver = receiver;
        this.msg = msg;
        this.extraInfo = info;
    }
}
