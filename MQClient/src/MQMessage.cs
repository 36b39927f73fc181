namespace MQClient
{
    /// <summary>
    /// Callback of a consumer: the text body of one message taken from the broker.
    /// </summary>
    public delegate void StubEventListener(string strMessage);

    /// <summary>
    /// Callback of a broken connection: the error code (ActiveMQMessageClient.COMMUNICATION_ERROR
    /// as text) and the reason.
    /// </summary>
    public delegate void StubExceptionListener(string ErrorCode, string message);

    /// <summary>
    /// The envelope the SM publishes on its notification topic (JSON): the message type name and
    /// the message object, which the receiver decodes by that name.
    /// </summary>
    public class MQMessage
    {
        public string mesgType { get; set; }
        public object message { get; set; }
    }
}
