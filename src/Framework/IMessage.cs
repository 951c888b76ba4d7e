// A message between the network layer and the game: an id and a body, queued by the connection and dispatched by Main.
namespace Framework
{
    public interface IMessage
    {
        int GetMessageId();

        object GetMessageBody();
    }
}
