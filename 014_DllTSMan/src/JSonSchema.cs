/*
 * Plain data shapes for talking to a transaction server: a registration request and its reply, a
 * command record with a free-form key-value map, and a status reply holding an array of uid/type
 * items. The classes hold no logic. TSMan fills RegisterTStoSM and TsCommand and reads
 * Res_RegisterTStoSM.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DllTSMan
{
    class JSonSchema
    {
        public class RegisterTStoSM
        {
            public string ServerIP = null;
            public string ServerPort = null;
            public string BrokerIP = null;
            public string BrokerPort = null;
        }

        public class Res_RegisterTStoSM
        {
            public string Name = null;
            public string OID = null;
            public string UID = null;
            public string SessionID = null;
        }
        /// <summary>
        /// TsCommand.commandType stores these as Int64. The door path casts through UInt16 first,
        /// which holds all four values, since the largest is 9000.
        /// </summary>
        public enum TS_COMMAND_TYPE
        {
            ACCESS_CONTROL = 8000,
            AC_LOCK_DO = 8001,
            AC_UNLOCK_DOOR = 8002,
            LOG_CONFIRM = 9000
        }
        public class TsCommand
        {
            public string id = null;
            public Int64 dateTime = 0;
            public Int64 commandType = 0;
            /// <summary>
            /// The map is created up front, so callers can Add entries such as the event pid
            /// without a null check.
            /// </summary>
            public Dictionary<string, string> extra = new Dictionary<string, string>();
        }

        public class Res_TSStatus
        {
            public TSStatusItem[] TSStatusItemInfo { set; get; }
        }
        public class TSStatusItem
        {
            public string uid { set; get; }
            public Int32 type { set; get; }
        }
    }
}
