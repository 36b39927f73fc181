/*
 * Holds a Result string and an ID stamped from the local clock when the object is created.
 */
using System;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Json;
using System.Timers;
using System.Xml.Serialization;
using log4net;
using System.Security.Cryptography;

namespace HAUtility.HAFileInterface.FileMessage
{
    public class ResponseFromServer
    {
        public ResponseFromServer()
        {
            DateTime dtNow = DateTime.Now;
            // yyyyMMddHHmmss gives 14 digits, and multiplying by 1000 and adding milliseconds
            // gives 17, which fits in ulong. Objects created in the same millisecond share an ID.
            ID = Convert.ToUInt64(dtNow.ToString("yyyyMMddHHmmss")) * 1000 + Convert.ToUInt64(dtNow.Millisecond);
        }

        public ulong ID { get; set; }
        public string Result { get; set; }
    }
}
