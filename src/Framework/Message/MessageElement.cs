// The one message type on the queue: an id and its body (a Thrift struct, a string for C_CUSTOM_MESSAGE, or null).
namespace Framework.Message
{
    public class MessageElement : IMessage
    {
        private readonly int _messageId;
        private readonly object _body;

        public MessageElement(int messageId, object body)
        {
            _messageId = messageId;
            _body = body;
        }

        public int GetMessageId()
        {
            return _messageId;
        }

        public object GetMessageBody()
        {
            return _body;
        }
    }
}
