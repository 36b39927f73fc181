/*
 * Response record whose ID is stamped from local time at construction.
 */
using HAUtility.DataDefinition;
using System;

namespace HAUtility.HAFileInterface.FileMessage
{
    public class ResponseFromClient
    {
        public UInt64 ID { get; set; }
        public String Result { get; set; }

        public ResponseFromClient()
        {
            DateTime cur = DateTime.Now;
            // Seventeen digits: the yyyyMMddHHmmss digits shifted three places plus the
            // milliseconds; instances made in the same millisecond share an ID.
            ID = System.Convert.ToUInt64(cur.ToString("yyyyMMddHHmmss")) * 1000 + System.Convert.ToUInt64(cur.Millisecond);
        }
    }
} 
