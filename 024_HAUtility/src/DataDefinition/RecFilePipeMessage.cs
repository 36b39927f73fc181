/*
 * Defines the messages passed over a pipe during recorded-file recovery: an enum of message kinds,
 * a table that maps each kind to a prebuilt message object, and a message class whose subclasses
 * fix the kind in their constructor. A sender fills in the message text and data, then calls
 * Serialize or ToString. The receiver rebuilds the object with the matching Deserialize overload
 * and branches on GetMessageType. ToString and Deserialize(string) use the same one-byte-per-char
 * encoding, so they must be used as a pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;

namespace HAUtility.DataDefinition
{

    /// <summary>
    /// BinaryFormatter writes an enum field as its integer, so both ends of the pipe must agree on
    /// this order; inserting a name shifts the value of every name after it, starting from DEFAULT
    /// at 0.
    /// </summary>
    public enum RECFILERECOVERY_PIPE_MESSAGE_TYPE
    { 
        DEFAULT,        //Setting toolboxmessage constant. message in order to distinguish, do not use.
        EVENT,
        ERROR,

        //Service-to-ToolBox
        RECOVERY_START,
        RECFILES_INFO,

        //ToolBox-To-Service
        RECOVERY_STOP,
        RECOVERY_COMPLETE,
        RECFILE_INFO,
        RECFILE_PROGRESS,
        RECFILE_SUCCESS
    }

    public static class RECFILERECOVERY_PIPE_MESSAGE_DIC
    {
        /// <summary>
        /// Holds one shared instance per kind, built once when the class is first used; DEFAULT has
        /// no entry.
        /// </summary>
        public static Dictionary<RECFILERECOVERY_PIPE_MESSAGE_TYPE, RECFILERECOVERY_MESSAGE> dic
            = new Dictionary<RECFILERECOVERY_PIPE_MESSAGE_TYPE, RECFILERECOVERY_MESSAGE>
            {
                {RECFILERECOVERY_PIPE_MESSAGE_TYPE.EVENT, new RECFILERECOVERY_MESSAGE_EVENT()},
                {RECFILERECOVERY_PIPE_MESSAGE_TYPE.ERROR, new RECFILERECOVERY_MESSAGE_ERROR()},
                {RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_START, new RECFILERECOVERY_MESSAGE_RECOVERY_START()},
                {RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILES_INFO, new RECFILERECOVERY_MESSAGE_RECOVERY_FILES_INFO()},
                {RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_STOP, new RECFILERECOVERY_MESSAGE_RECOVERY_STOP()},
                {RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_COMPLETE, new RECFILERECOVERY_MESSAGE_RECOVERY_COMPLETE()},
                {RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILE_INFO, new RECFILERECOVERY_MESSAGE_RECFILE_INFO()},
                {RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILE_PROGRESS, new RECFILERECOVERY_MESSAGE_RECFILE_PROGRESS()},
                {RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILE_SUCCESS, new RECFILERECOVERY_MESSAGE_RECFILE_SUCCESS()},
            };
    }

    public static class RECFILERECOVERY_PIPE_MESSAGE_MANAGER
    {
        /// <summary>
        /// Returns the table's own instance rather than a new one, so a value set on the result is
        /// seen by every later Get for that kind; a kind with no entry, such as DEFAULT, gives
        /// null.
        /// </summary>
        public static RECFILERECOVERY_MESSAGE Get(RECFILERECOVERY_PIPE_MESSAGE_TYPE type)
        {
            RECFILERECOVERY_MESSAGE res = null;
            RECFILERECOVERY_PIPE_MESSAGE_DIC.dic.TryGetValue(type, out res);

            return res;
        }
    }

    [Serializable]
    public class RECFILERECOVERY_MESSAGE
    {
        /// <summary>
        /// The fields are protected so that subclass constructors can set type; BinaryFormatter
        /// writes all three, so data must hold a serializable object or Serialize throws.
        /// </summary>
        protected RECFILERECOVERY_PIPE_MESSAGE_TYPE type;
        protected string message;
        protected object data;
        public RECFILERECOVERY_MESSAGE()
        { 
        }
        public RECFILERECOVERY_PIPE_MESSAGE_TYPE GetMessageType()
        {
            return type;
        }

        public void SetType(RECFILERECOVERY_PIPE_MESSAGE_TYPE t)
        { 
            type = t;
        }

        public string GetMessage()
        {
            return message;
        }

        public void SetMessage(string m)
        {
            message = m;
        }

        public object GetData()
        {
            return data;
        }

        public void SetData(object d)
        {
            data = d;
        }

        public byte[] Serialize()
        {
            System.Runtime.Serialization.IFormatter fm = new BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            // The formatter records the runtime subclass, so the receiver gets that subclass back
            // rather than the base class.
            fm.Serialize(ms, this);
            return ms.ToArray();
        }

        public static RECFILERECOVERY_MESSAGE Deserialize(byte[] recData)
        {
            System.Runtime.Serialization.IFormatter fm = new BinaryFormatter();
            // The binder is set before reading so that each type named in the stream is resolved
            // by PipeMessageBinder.
            fm.Binder = new PipeMessageBinder();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(recData);
            // The cast throws InvalidCastException if the stream's root object is not a
            // RECFILERECOVERY_MESSAGE.
            return (RECFILERECOVERY_MESSAGE)fm.Deserialize(ms);
        }

        public static RECFILERECOVERY_MESSAGE Deserialize(string recData)
        {
            // ISO-8859-1 (28591) maps every byte to one char and back, so the binary form comes
            // through the string whole; the system code page would replace bytes it cannot map.
            byte[] rec = System.Text.Encoding.GetEncoding(28591).GetBytes(recData);
            return RECFILERECOVERY_MESSAGE.Deserialize(rec);
        }

        /// <summary>
        /// Example: a serialized byte 0xE9 becomes char U+00E9, and Deserialize(string) turns it
        /// back into 0xE9, so the string can be sent as text and still round-trip.
        /// </summary>
        public override string ToString()
        {
            byte[] data = Serialize();
            return System.Text.Encoding.GetEncoding(28591).GetString(data);
        }
    }

    /// <summary>
    /// BinaryFormatter does not run this constructor when it reads a message, so after Deserialize
    /// the type value comes from the stream, not from here.
    /// </summary>
    [Serializable]
    public class RECFILERECOVERY_MESSAGE_EVENT : RECFILERECOVERY_MESSAGE
    {
        public RECFILERECOVERY_MESSAGE_EVENT() {
            type = RECFILERECOVERY_PIPE_MESSAGE_TYPE.EVENT;
        }
    }

    [Serializable]
    public class RECFILERECOVERY_MESSAGE_RECOVERY_STOP : RECFILERECOVERY_MESSAGE
    {
        public RECFILERECOVERY_MESSAGE_RECOVERY_STOP()
        {
            type = RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_STOP;
        }
    }

    [Serializable]
    public class RECFILERECOVERY_MESSAGE_RECOVERY_COMPLETE : RECFILERECOVERY_MESSAGE
    {
        public RECFILERECOVERY_MESSAGE_RECOVERY_COMPLETE()
        {
            type = RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_COMPLETE;
        }
    }

    [Serializable]
    public class RECFILERECOVERY_MESSAGE_RECFILE_INFO : RECFILERECOVERY_MESSAGE
    {
        public RECFILERECOVERY_MESSAGE_RECFILE_INFO()
        {
            type = RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILE_INFO;
        }
    }
}
