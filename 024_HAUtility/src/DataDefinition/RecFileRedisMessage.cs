/*
 * Defines recovery status messages, each tied to a string key from HAEnvironment. A lookup table
 * maps each key to a prebuilt instance. Subclasses fix type, name and message in their
 * constructors and inherit one of three ways to format the key text: source only, source to
 * destination, or an error form that puts the message first. Messages travel as BinaryFormatter
 * bytes or as an ISO-8859-1 string of those bytes. Reading them back goes through a binder that
 * accepts only message types from this assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.Concurrent;
using System.Runtime.Serialization.Formatters.Binary;

namespace HAUtility.DataDefinition
{
    public static class RECFILERECOVERY_REDIS_MESSAGE_DIC
    {
        /// <summary>
        /// Keys must be distinct: the initializer calls Add, which throws on a repeated key and
        /// makes the class's static initialization fail.
        /// </summary>
        public static Dictionary<string, RECOVERY_REDIS_MESSAGE> dic
            = new Dictionary<string, RECOVERY_REDIS_MESSAGE>
            {
                {HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_REQUEST, new RECOVERY_REDIS_MESSAGE_ACTIVE_REQUEST()},
                {HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_SUCCEED, new RECOVERY_REDIS_MESSAGE_ACTIVE_SUCCEED()},
                {HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_FAIL_DISCONNECT, new RECOVERY_REDIS_MESSAGE_ACTIVE_FAIL_DISCONNECT()},
                {HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_FAIL_DISKFULL, new RECOVERY_REDIS_MESSAGE_ACTIVE_FAIL_DISKFULL()},
                {HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_FAIL_NORESPONSE, new RECOVERY_REDIS_MESSAGE_ACTIVE_FAIL_NORESPONSE()},
                {HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_STOP_USER, new RECOVERY_REDIS_MESSAGE_ACTIVE_STOP_USER()},
                {HAEnvironment.HA_EVENT_RECOVERY_STANDBY_RESPONSE, new RECOVERY_REDIS_MESSAGE_STANDBY_RESPONSE()},
                {HAEnvironment.HA_EVENT_RECOVERY_STANDBY_FAIL_DISCONNECT, new RECOVERY_REDIS_MESSAGE_STANDBY_FAIL_DISCONNECT()},
                {HAEnvironment.HA_EVENT_RECOVERY_STANDBY_STOP_USER, new RECOVERY_REDIS_MESSAGE_STANDBY_STOP_USER()},
                {HAEnvironment.HA_EVENT_RECOVERY_STANDBY_FAIL_NOTEXISTFILE, new RECOVERY_REDIS_MESSAGE_STANDBY_FAIL_NOTEXISTFILE()},
                {HAEnvironment.HA_EVENT_RECOVERY_NO_SETTING_RESTORE_DISK, new RECOVERY_REDIS_MESSAGE_NO_SETTING_RESTORE_DISK()},
                {HAEnvironment.HA_EVENT_RECOVERY_COMMON_FAIL, new RECOVERY_REDIS_MESSAGE_COMMON_FAIL()}
            };
    }

    public static class RECFILERECOVERY_REDIS_MESSAGE_MANAGER
    {
        /// <summary>
        /// Returns the shared instance itself, so srcKey or destKey set on it remain for every
        /// later caller of the same key; an unknown key gives null, and a null key makes
        /// TryGetValue throw ArgumentNullException.
        /// </summary>
        public static RECOVERY_REDIS_MESSAGE Get(string type)
        {
            RECOVERY_REDIS_MESSAGE res = null;
            RECFILERECOVERY_REDIS_MESSAGE_DIC.dic.TryGetValue(type, out res);

            return res;
        }
    }

    /// <summary>
    /// Each subclass constructor sets type to the same HAEnvironment key under which the table
    /// stores that class, so a received message's type can be passed back to Get.
    /// </summary>
    [Serializable]
    public class RECOVERY_REDIS_MESSAGE
    {
        /// <summary>
        /// name and message start out equal in each subclass, but message can be changed
        /// afterwards, and the TYPE3 format prints it.
        /// </summary>
        public string type { get; set; }
        public string name { get; set; }
        public string message { get; set; }

        /// <summary>
        /// These values fill the key text; a null one prints as nothing, so srcKey "A" with destKey
        /// null gives "(A-&gt;)".
        /// </summary>
        public string srcKey { get; set; }
        public string destKey { get; set; }

        public RECOVERY_REDIS_MESSAGE()
        {
        }

        /// <summary>
        /// Example: srcKey "A" and destKey "B" give "(A-&gt;B)".
        /// </summary>
        public virtual string GetKeyMessage()
        {
            return String.Format("({0}->{1})", srcKey, destKey);
        }

        /// <summary>
        /// Wraps the key text unchanged; subclasses override this, and TYPE3 adds the message.
        /// </summary>
        public virtual string GetCALDAVIOMessage()
        {
            return String.Format("{0}", GetKeyMessage());
        }

        /// <summary>
        /// The subclass named in the stream is rebuilt without running its constructor, so type,
        /// name and message come from the stream rather than from the constructor defaults.
        /// </summary>
        public static RECOVERY_REDIS_MESSAGE Deserialize(byte[] recData)
        {
            System.Runtime.Serialization.IFormatter fm = new BinaryFormatter();
            // MessageBinder decides which types the stream may name; see its BindToType.
            fm.Binder = new MessageBinder();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(recData);
            return (RECOVERY_REDIS_MESSAGE)fm.Deserialize(ms);
        }

        private sealed class MessageBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// assemblyName is ignored, and typeName is looked up only in the assembly that defines
            /// RECOVERY_REDIS_MESSAGE.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Assembly.GetType returns null for a name that this assembly does not define, so
                // types from any other assembly fail the check below.
                Type t = typeof(RECOVERY_REDIS_MESSAGE).Assembly.GetType(typeName);
                // A missing type and a type outside the RECOVERY_REDIS_MESSAGE hierarchy both stop
                // reading with a SerializationException that names the type.
                if (t == null || !typeof(RECOVERY_REDIS_MESSAGE).IsAssignableFrom(t))
                    throw new System.Runtime.Serialization.SerializationException("Unexpected type: " + typeName);
                return t;
            }
        }

        public static RECOVERY_REDIS_MESSAGE Deserialize(string recData)
        {
            // ISO-8859-1 (28591) maps every byte to one char and back, so the binary form comes
            // through the string whole; the system code page would replace bytes it cannot map.
            byte[] rec = System.Text.Encoding.GetEncoding(28591).GetBytes(recData);
            return RECOVERY_REDIS_MESSAGE.Deserialize(rec);
        }

        /// <summary>
        /// The formatter records the runtime subclass, so Deserialize returns that subclass along
        /// with its own overrides of GetKeyMessage and GetCALDAVIOMessage.
        /// </summary>
        public byte[] Serialize()
        {
            System.Runtime.Serialization.IFormatter fm = new BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            fm.Serialize(ms, this);
            return ms.ToArray();
        }

        /// <summary>
        /// Use this with Deserialize(string): each byte maps to the char with the same code, for
        /// example 0x80 to U+0080, and back again.
        /// </summary>
        public override string ToString()
        {
            byte[] data = Serialize();
            return System.Text.Encoding.GetEncoding(28591).GetString(data);
        }
    }

    /// <summary>
    /// Builds the key text from srcKey alone and leaves out destKey; for example, srcKey "A" gives
    /// "(A)".
    /// </summary>
    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_TYPE1 : RECOVERY_REDIS_MESSAGE
    {
        public RECOVERY_REDIS_MESSAGE_TYPE1()
        {
        }

        public override string GetKeyMessage()
        {
            return String.Format("({0})", srcKey);
        }

        public override string GetCALDAVIOMessage()
        {
            return String.Format("{0}", GetKeyMessage());
        }
    }

    /// <summary>
    /// Gives the same output as the base class: srcKey "A" and destKey "B" give "(A-&gt;B)" from
    /// both methods.
    /// </summary>
    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_TYPE2 : RECOVERY_REDIS_MESSAGE
    {
        public RECOVERY_REDIS_MESSAGE_TYPE2()
        {
        }

        public override string GetKeyMessage()
        {
            return String.Format("({0}->{1})", srcKey, destKey);
        }

        public override string GetCALDAVIOMessage()
        {
            return String.Format("{0}", GetKeyMessage());
        }
    }

    /// <summary>
    /// Key text shows srcKey only, as in TYPE1; the difference is that the CALDAVIO text is
    /// prefixed with the message.
    /// </summary>
    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_TYPE3 : RECOVERY_REDIS_MESSAGE
    {

        public RECOVERY_REDIS_MESSAGE_TYPE3()
        {
        }

        public override string GetKeyMessage()
        {
            return String.Format("({0})", srcKey);
        }

        public override string GetCALDAVIOMessage()
        {
            // Example: with the COMMON_FAIL default message and srcKey "A", the result is
            // "ERROR(Recovery Fail)(A)"; if message has been changed, the new text is printed
            // instead.
            return String.Format("ERROR({0}){1}", message, GetKeyMessage());
        }
    }

    /// <summary>
    /// The base class chosen for each message fixes its key format: this one reports both keys,
    /// while ACTIVE_SUCCEED below reports only srcKey.
    /// </summary>
    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_ACTIVE_REQUEST : RECOVERY_REDIS_MESSAGE_TYPE2
    {
        public RECOVERY_REDIS_MESSAGE_ACTIVE_REQUEST()
        {
            type = HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_REQUEST;
            name = "Active Client Recovery Request";
            message = "Active Client Recovery Request";
        }
    }

    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_ACTIVE_SUCCEED : RECOVERY_REDIS_MESSAGE_TYPE1
    {
        public RECOVERY_REDIS_MESSAGE_ACTIVE_SUCCEED()
        {
            type = HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_SUCCEED;
            name = "Active Client Recovery Succeeded";
            message = "Active Client Recovery Succeeded";
        }
    }

    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_ACTIVE_FAIL_DISCONNECT : RECOVERY_REDIS_MESSAGE_TYPE2
    {
        public RECOVERY_REDIS_MESSAGE_ACTIVE_FAIL_DISCONNECT()
        {
            type = HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_FAIL_DISCONNECT;
            name = "Active Client Recovery Failed by Disconnected";
            message = "Active Client Recovery Failed by Disconnected";
        }
    }

    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_ACTIVE_FAIL_DISKFULL : RECOVERY_REDIS_MESSAGE_TYPE1
    {
        public RECOVERY_REDIS_MESSAGE_ACTIVE_FAIL_DISKFULL()
        {
            type = HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_FAIL_DISKFULL;
            name = "Active Client Recovery Failed by Disk Full";
            message = "Active Client Recovery Failed by Disk Full";
        }
    }

    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_ACTIVE_FAIL_NORESPONSE : RECOVERY_REDIS_MESSAGE_TYPE2
    {
        public RECOVERY_REDIS_MESSAGE_ACTIVE_FAIL_NORESPONSE()
        {
            type = HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_FAIL_NORESPONSE;
            name = "Active Client Recovery Failed by No Response";
            message = "Active Client Recovery Failed by No Response";
        }
    }

    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_ACTIVE_STOP_USER : RECOVERY_REDIS_MESSAGE_TYPE1
    {
        public RECOVERY_REDIS_MESSAGE_ACTIVE_STOP_USER()
        {
            type = HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_STOP_USER;
            name = "Active Client Recovery Stopped by User Cancel";
            message = "Active Client Recovery Stopped by User Cancel";
        }
    }

    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_STANDBY_RESPONSE : RECOVERY_REDIS_MESSAGE_TYPE2
    {
        public RECOVERY_REDIS_MESSAGE_STANDBY_RESPONSE()
        {
            type = HAEnvironment.HA_EVENT_RECOVERY_STANDBY_RESPONSE;
            name = "Standby Client Recovery Response";
            message = "Standby Client Recovery Response";
        }
    }

    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_STANDBY_FAIL_DISCONNECT : RECOVERY_REDIS_MESSAGE_TYPE2
    {
        public RECOVERY_REDIS_MESSAGE_STANDBY_FAIL_DISCONNECT()
        {
            type = HAEnvironment.HA_EVENT_RECOVERY_STANDBY_FAIL_DISCONNECT;
            name = "Standby Client Recovery Failed by Disconnected";
            message = "Standby Client Recovery Failed by Disconnected";
        }
    }

    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_STANDBY_STOP_USER : RECOVERY_REDIS_MESSAGE_TYPE1
    {
        public RECOVERY_REDIS_MESSAGE_STANDBY_STOP_USER()
        {
            type = HAEnvironment.HA_EVENT_RECOVERY_STANDBY_STOP_USER;
            name = "Standby Client Recovery Stopped by User Cancel";
            message = "Standby Client Recovery Stopped by User Cancel";
        }
    }

    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_STANDBY_FAIL_NOTEXISTFILE : RECOVERY_REDIS_MESSAGE_TYPE1
    {
        public RECOVERY_REDIS_MESSAGE_STANDBY_FAIL_NOTEXISTFILE()
        {
            type = HAEnvironment.HA_EVENT_RECOVERY_STANDBY_FAIL_NOTEXISTFILE;
            name = "Standby Client Recovery Failed by Not Exist File";
            message = "Standby Client Recovery Failed by Not Exist File";
        }
    }

    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_NO_SETTING_RESTORE_DISK : RECOVERY_REDIS_MESSAGE_TYPE1
    {
        public RECOVERY_REDIS_MESSAGE_NO_SETTING_RESTORE_DISK()
        {
            type = HAEnvironment.HA_EVENT_RECOVERY_NO_SETTING_RESTORE_DISK;
            name = "No Setting Restore Disk";
            message = "No Setting Restore Disk";
        }
    }

    /// <summary>
    /// Derives from TYPE3, so its CALDAVIO text includes message as well as srcKey.
    /// </summary>
    [Serializable]
    public class RECOVERY_REDIS_MESSAGE_COMMON_FAIL : RECOVERY_REDIS_MESSAGE_TYPE3
    {
        public RECOVERY_REDIS_MESSAGE_COMMON_FAIL()
        {
            type = HAEnvironment.HA_EVENT_RECOVERY_COMMON_FAIL;
            name = "Recovery Fail";
            message = "Recovery Fail";
        }
    }
}
