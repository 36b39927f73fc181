/*
 * Two serializable envelopes, one per direction, each holding a message type and an untyped
 * payload that the receiver interprets by that type.
 */
using System;

namespace HAUtility.DataDefinition
{
    /* 
     * Header를 구분하고 message는 하나로 합쳤고 Type으로만 구분하도록 변경함
     */
    [Serializable]
    public class PIPE_CLIENT_MESSAGE
    {
        public PIPE_CLIENT_MESSAGE_TYPE Type;
        public Object Data;

        /// <summary>
        /// Leaves Data null; whatever Data holds must itself be serializable for the message to
        /// serialize.
        /// </summary>
        public PIPE_CLIENT_MESSAGE(PIPE_CLIENT_MESSAGE_TYPE type)
        {
            Type = type;
        }

        public PIPE_CLIENT_MESSAGE(PIPE_CLIENT_MESSAGE_TYPE type, Object data)
        {
            Type = type;
            Data = data;
        }
    }

    [Serializable]
    public class PIPE_SERVER_MESSAGE
    {
        public PIPE_SERVER_MESSAGE_TYPE Type;
        public Object Data;

        public PIPE_SERVER_MESSAGE(PIPE_SERVER_MESSAGE_TYPE type)
        {
            Type = type;
        }

        public PIPE_SERVER_MESSAGE(PIPE_SERVER_MESSAGE_TYPE type, Object data)
        {
            Type = type;
            Data = data;
        }
    }
}
