/*
 * Holds default settings for the HA server, the HA client and the recovery component, plus the
 * Redis channel names that carry messages between them. MESSAGE_RESPONSE is a serializable reply
 * envelope: the setter stores any payload, and the getter reads it back according to the response
 * type.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using ServiceStack.Redis;

namespace HAUtility.DataDefinition
{
    public class DefaultServerConfig
    {
        /// <summary>
        /// Left null, so no default server address is supplied; 6379 is the standard Redis port.
        /// </summary>
        public static readonly string SERVER_ADDRESS = null ;
        public static readonly int SERVER_PORT = 6379;

        public static readonly string SM_ADDRESS = "127.0.0.1";
        public static readonly int SM_PORT = 9999;

        public static readonly int FAILURE_DETECTION_TIME
            = 20000;

        public static readonly int FAILOVER_SUCCESS_TIME
            = 300000;

        public static readonly int FAILBACK_SUCCESS_TIME
            = 300000;

        /// <summary>
        /// The default password comes from HAEnvironment rather than being written here.
        /// </summary>
        public static readonly string PASSWORD
            = HAEnvironment.SERVER_PASSWORD_DEFAULT;

        public static readonly bool HA_SERVER_ENABLE = false;

        public static readonly String NETWORK_CARD = null;
        public static readonly String NETWORK_CARD_MAC = null;

        public static readonly string LANGUAGE = "English";
        public static readonly string VERSION = "0.0.0.0";

        public static readonly int LICENSE_CHECK_PERIOD = 180000; //3min

        public static readonly string OID_CALDAVIO_EVENT = "00A166B244C322D4E5F6";
    }
    public class DefaultClientConfig
    {
        public static readonly string CLIENT_ADDRESS = null;
        public static readonly string TARGET_ADDRESS = null;
        public static readonly string TARGET_SUBNET = "255.255.255.0";

        public static readonly string SERVER_ADDRESS = null;
        /// <summary>
        /// Takes the server's port, so the client and server defaults always match.
        /// </summary>
        public static readonly int SERVER_PORT = DefaultServerConfig.SERVER_PORT;

        public static readonly bool HA_CLIENT_ACTIVE_MODE = true;
        public static readonly bool HA_CLIENT_ENABLE = false;

        public static readonly String CLIENT_NETWORK_CARD = null;
        public static readonly String TARGET_NETWORK_CARD = null;
        public static readonly String CLIENT_NETWORK_CARD_MAC = null;
        public static readonly String TARGET_NETWORK_CARD_MAC = null;

        public static readonly int iHA_START_TIMEOUT = 60;

        public static readonly string LANGUAGE = "English";
        public static readonly string VERSION = "0.0.0.0";


    }

    public class DefaultRecoveryConfig
    {
        public static readonly int SCHEDULER_CYCLE = 10000; //10s
        public static readonly int SCHDULER_MIN_CYCLE = 1000; //1s
        public static readonly int SCHDULER_MAX_CYCLE = 600000; //10min
        /// <summary>
        /// 2 * 1000 * 1000000 = 2,000,000,000, which still fits in int before widening to long.
        /// </summary>
        public static readonly long MIN_HARD_SPACE = 2 * 1000 * 1000000;  //2 Gigabyte.
        public static readonly long MIN_SPACE_MIN = 0;  // exclusive
        /// <summary>
        /// The 1000L operand makes the product long; 1,000,000,000,000 is beyond the int range.
        /// </summary>
        public static readonly long MIN_SPACE_MAX = 1000L * 1000 * 1000000;  //1 Terabyte.
        /// <summary>
        /// Both extensions sit in one string, separated by a comma and a space.
        /// </summary>
        public static readonly string RECFILE_EXTENSION = "nmd, nmt";
        public static readonly string RECVERY_FOLDER_NAME = "RSData";
        public static readonly string RECID = "8";
    }


    /// <summary>
    /// Channels come in pairs, one for each direction between the server and the client or recovery
    /// component.
    /// </summary>
    public class REDIS_CHANNEL
    {
        public static readonly string CLIENT_TO_SERVER = "CLIENT_TO_SERVER";
        public static readonly string SERVER_TO_CLIENT = "SERVER_TO_CLIENT";

        public static readonly string RECFILERECOVERY_TO_SERVER = "RECFILERECOVERY_TO_SERVER";
        public static readonly string SERVER_TO_RECFILERECOVERY = "SERVER_TO_RECFILERECOVERY";
    }

    [Serializable]
    public class MESSAGE_RESPONSE : ICloneable
    {
        public RESPONSE_TYPE ResponseType { get; set; }
        public object ResponseMessage
        {
            get
            {
                // Interprets the raw payload by type: APPROVAL yields a bool, ERROR yields an
                // ErrorInfo, and every other type yields null whatever was stored.
                switch (ResponseType)
                {
                    case RESPONSE_TYPE.APPROVAL:
                        // A stored bool true prints as "True" and lowers to "true", so it yields
                        // true; the string "TRUE" also does, and any other text yields false.
                        if (_ResponseMessage.ToString().ToLower() == "true")
                        { return true; }
                        else { return false; }
                    case RESPONSE_TYPE.ERROR:
                        // A stored null stays null; a payload of an unrelated type makes the cast
                        // throw.
                        return (ErrorInfo)_ResponseMessage;
                    case RESPONSE_TYPE.NO:
                    case RESPONSE_TYPE.WAIT:
                    case RESPONSE_TYPE.OK:
                    default:
                        return null;
                }
            }
            set
            {
                _ResponseMessage = value;
            }
        }
        /// <summary>
        /// Holds whatever the setter received; it is only ever exposed through the getter's
        /// interpretation.
        /// </summary>
        private object _ResponseMessage { get; set; }

        public MESSAGE_RESPONSE(RESPONSE_TYPE responseType, object responseMessage)
        {
            ResponseType = responseType;
            ResponseMessage = responseMessage;
        }

        /// <summary>
        /// Leaves the payload null, so reading ResponseMessage of an APPROVAL reply built this way
        /// calls ToString on null and throws.
        /// </summary>
        public MESSAGE_RESPONSE(RESPONSE_TYPE responseType)
        {
            ResponseType = responseType;
        }

        public MESSAGE_RESPONSE()
        {
            ResponseType = RESPONSE_TYPE.NO;
            ResponseMessage = null;
        }

        /// <summary>
        /// Copies through the public getter, so the clone stores the interpreted value: a boxed
        /// bool for APPROVAL, and null for NO, WAIT and OK.
        /// </summary>
        public object Clone()
        {
            return new MESSAGE_RESPONSE()
            {
                ResponseType = this.ResponseType,
                ResponseMessage = this.ResponseMessage
            };
        }
    }
}
